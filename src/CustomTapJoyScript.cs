/*
 * On Android, Start attaches the current thread to the JNI and asks the Tapjoy plugin to connect
 * with logging turned on. OnEnable and OnDisable add and remove two handlers that only log whether
 * the connect call succeeded or failed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomTapJoyScript : MonoBehaviour {
	private static string ENABLE_LOGGING_ANDROID = "enable_logging";
	void Start () {
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJNI.AttachCurrentThread();
		}
		
		Dictionary<string, object> connectFlagsDictionary = new Dictionary<string, object>();
		// On other platforms no connect request is sent, so neither handler is ever called.
		if(Application.platform == RuntimePlatform.Android)
		{
			connectFlagsDictionary.Add(ENABLE_LOGGING_ANDROID, true);
		    TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", connectFlagsDictionary);
		}
	}
	void OnEnable()
	{
       TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
       TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
	}
	
	void OnDisable()
	{
       // Removing the handlers on disable stops the static plugin events from calling into a
       // disabled or destroyed component.
       TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
       TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
	}
	
	public void HandleTapjoyConnectSuccess()
	{
		Debug.Log("C#: HandleTapjoyConnectSuccess");
	}
	
	public void HandleTapjoyConnectFailed()
	{
		Debug.Log("C#: HandleTapjoyConnectFailed");
	}
	
}
