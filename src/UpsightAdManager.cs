using UnityEngine;

public class UpsightAdmanager : MonoBehaviour {


	//Enter the API token and secret found on your UpSight dashboard
	public string androidAppToken;
	public string androidAppSecret;
	public string iosAppToken;
	public string iosAppSecret;

	//Initialize Upsight once before all the other calls
	void Start () {
		DontDestroyOnLoad(gameObject);
		#if UNITY_ANDROID && !UNITY_EDITOR
		Upsight.init(androidAppToken, androidAppSecret, null);
		#elif UNITY_IOS && !UNITY_EDITOR
		Upsight.init(iosAppToken, iosAppSecret);
		#endif
		Upsight.requestAppOpen();
	}

	//Sends the content request to Upsight after clicking the content request button
	public void SendContentRequest (string placement) {
		#if (UNITY_ANDROID || UNITY_IOS) && !UNITY_EDITOR
		Upsight.sendContentRequest(placement, true, true, null);
		Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : " +placement);
		#endif
    }

	void OnApplicationPause(bool pauseStatus) {
		if(!pauseStatus) {
			Upsight.requestAppOpen();
		}
	}

	void Update () {
    }

}
