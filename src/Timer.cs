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
	}
	
	public float stopTime()
	{
		return 1f;
	}
}
