/*
 * Measures elapsed seconds: startTime starts a fresh stopwatch, and stopTime stops it and returns
 * the seconds since the last start.
 */
using UnityEngine;
using System.Diagnostics;

public class Timer : MonoBehaviour {
	private Stopwatch stopwatch;
	private double seconds;
	private string time;
	
	void Start () {
		stopwatch = new Stopwatch();
	}
	
	public void startTime()
	{
		stopwatch = Stopwatch.StartNew();
	}
	
	public float stopTime()
	{
		stopwatch.Stop();
		return (float)stopwatch.Elapsed.TotalSeconds;
	}
}
