// Stand-in for the Upsight plug-in (Upsight): logs its start, app opens and content requests.
using UnityEngine;

public static class Upsight
{
	public static string LastPlacement;

	public static void init(string appToken, string appSecret, object options)
	{
		Debug.Log("Upsight init");
	}

	public static void requestAppOpen()
	{
		Debug.Log("Upsight app open");
	}

	public static void sendContentRequest(string placement, bool showsOverlay, bool animated, object options)
	{
		LastPlacement = placement;
		Debug.Log("Upsight content request: " + placement);
	}
}
