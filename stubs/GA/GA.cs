// Stand-in for the GA analytics library (GA.API.Design.NewEvent): logs each design event.
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName)
			{
				Debug.Log("GA design event: " + eventName);
			}
		}
	}
}
