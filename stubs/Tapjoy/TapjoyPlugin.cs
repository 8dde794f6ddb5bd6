// Stand-in for the Tapjoy plug-in (TapjoyPlugin): logs a connect request and answers it with connectCallSucceeded.
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyPlugin
{
	public static event System.Action connectCallSucceeded;
	public static event System.Action connectCallFailed;

	public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
	{
		Debug.Log("Tapjoy connect requested: " + appId);
		if (connectCallSucceeded != null)
		{
			connectCallSucceeded();
		}
	}
}
