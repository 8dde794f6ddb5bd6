using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Methods
{

	public static bool isPausedVar = false;

	public static float GAME_TIMESCALE = 1f;
	public static bool isSoundEnabled = true;

	static GameObject playerObj;

	public static int getRandomNumber(int pRange) 
	{
		return UnityEngine.Random.Range(0,  pRange);
	}

	public static int getRandomNumber(int pMin, int pMax) {
		return pMin + UnityEngine.Random.Range (0, pMax - pMin);
	}


	/// <summary>
	/// gets the position of current between min and max, from 1 (at min) to 0 (at max)
	/// </summary>
	/// <returns>The percentage.</returns>
	/// <param name="min">Minimum.</param>
	/// <param name="max">Max.</param>
	/// <param name="current">Current.</param>
	public static float getPercentage(float min, float max, float current)  {
		return 1-(min - current)/(min - max);
	}

	/// <summary>
	/// takes the Minimum range and maximum range,
	/// returns a new point between min and max by incrementing the current value and increasing it by 1/stepsize
	/// </summary>
	/// <returns>The increment value.</returns>
	/// <param name="min">Minimum.</param>
	/// <param name="max">Max.</param>
	/// <param name="current">Current.</param>
	/// <param name="step">Step.</param>
	public static float getIncrementValue(float min, float max, float current, float step) {
		float stepRatio = Mathf.Pow(max / min, 1f/step);
		return min*Mathf.Pow(stepRatio, current);
	}
	
	/// <summary>
	/// Randomizes the GameObject order in a List.
	/// </summary>
	/// <param name="list">List of GameObjects.</param>
	public static void Shuffle(List<GameObject> list)
	{
		System.Random rng = new System.Random();
		int n = list.Count;
		while (n > 1) {
			n--;
			int k = rng.Next(n + 1);
			GameObject value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}

	/// <summary>
	/// Randomizes the int order in an array.
	/// </summary>
	/// <param name="list">Array of ints.</param>
	public static void Shuffle(int[] list)
	{
		System.Random rng = new System.Random();
		int n = list.Length;
		while (n > 1) {
			n--;
			int k = rng.Next(n + 1);
			int value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}

	/// <summary>
	/// Starts a coroutine on the behaviour that waits while the game timescale is not 1.
	/// Returns null if the game is running or the behaviour's GameObject is inactive.
	/// </summary>
	/// <param name="onBehaviour">Behaviour to run the coroutine on.</param>
	public static Coroutine _sync(MonoBehaviour onBehaviour)
	{
		if (GAME_TIMESCALE == 1)
			return null;

		if (!onBehaviour.gameObject.activeSelf)
			return null;

		return onBehaviour.StartCoroutine(PauseRoutine());
	}

	public static IEnumerator PauseRoutine()
	{
		while (GAME_TIMESCALE != 1)
		{
			yield return new WaitForFixedUpdate();
		}

		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// returns true is game is paused
	/// </summary>
	/// <returns><c>true</c>, if paused was ised, <c>false</c> otherwise.</returns>
	public static bool isPaused()
	{
		return isPausedVar;
	}

	/// <summary>
	/// sets timescale to 0.
	/// </summary>
	/// <returns><c>true</c>, if game is paused, <c>false</c> otherwise.</returns>
	public static bool pauseGame()
	{
		if (!isPausedVar)
		{
			isPausedVar = true;
			GAME_TIMESCALE = 0;
			Time.timeScale = GAME_TIMESCALE;
		}

		return isPausedVar;
	}

	/// <summary>
	/// sets timescale to 1
	/// </summary>
	/// <returns><c>true</c>, if game is still paused, <c>false</c> otherwise.</returns>
	public static bool resumeGame()
	{
		if (isPausedVar)
		{
			isPausedVar = false;
			GAME_TIMESCALE = 1;
			Time.timeScale = GAME_TIMESCALE;
		}

		return isPausedVar;
	}

	public static float getAngle(Vector2 destVect, Vector2 startVect) {
		float xTransform = (destVect.x - startVect.x);
		float yTransform = (destVect.y - startVect.y);
		float angleToTurn = Mathf.Atan2(yTransform, xTransform);
		return angleToTurn;
	}

	public static float Sign(float number) {
		return (number < 0) ? -1 : (number > 0) ? 1 : 0;
	}

	public static void UpdateText(TextMesh txt, string txtStr) {
		txt.text = txtStr;
	}

	public static void playSound(AudioSource sound) {
		if(sound == null) return;

		if(isSoundEnabled) {
			sound.Play();
		}
	}

	public static void stopSound(AudioSource sound) {
		if(sound == null) return;

		sound.Stop();
	}

	public static GameObject getPlayer() {
		if(playerObj == null) {
			playerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
		}

		return playerObj;
	}

	//This method animates a text from a to b over the time specified
	public static void AnimateText(MonoBehaviour mono, TextMesh txt, int from, int to, float time)
	{
		mono.StartCoroutine(animateTextCoroutine(txt, from, to, time));
	}

	public static void AnimateTextRealTime(MonoBehaviour mono, TextMesh txt, int from, int to, float time) {
		mono.StartCoroutine(animateTextCoroutineRealTime(txt, from, to, time));
	}
	//Coroutine to animate the text in game time
	private static IEnumerator animateTextCoroutine(TextMesh txt, float from, float to, float time)
	{
		float speed = (to - from) / time;

		if(speed > 0)
		{
			while (from < to)
			{
				from += speed * Time.deltaTime;
				yield return null;
				txt.text = ((int)from).ToString();
			}
		}
		else
		{
			while (from > to)
			{
				from += speed * Time.deltaTime;
				yield return null;
				txt.text = ((int)from).ToString();
			}
		}

		txt.text = ((int)to).ToString();
	}

	//Coroutine to animate the text in real time
	private static IEnumerator animateTextCoroutineRealTime(TextMesh txt, float from, float to, float time)
	{
		float speed = (to - from) / time;
		float dT = 0;
		float prevTime = Time.realtimeSinceStartup;

		if(speed > 0)
		{
			while (from < to)
			{
				dT = Time.realtimeSinceStartup - prevTime;
				prevTime = Time.realtimeSinceStartup;
				from += speed * dT;
				yield return null;
				txt.text = ((int)from).ToString();
			}
		}
		else
		{
			while (from > to)
			{
				dT = Time.realtimeSinceStartup - prevTime;
				prevTime = Time.realtimeSinceStartup;
				from += speed * dT;
				yield return null;
				txt.text = ((int)from).ToString();
			}
		}

		txt.text = ((int)to).ToString();
	}

	public static List<string> generateSubset (string val) {
		
		string text = val;
		List<string> subset = new List<string>();
		
		for(int i=1; i < text.Length; i ++) {
			subset.Add(""+text[i-1]);
			
			List<string> extended = new List<string>();
			for (int j = 0; j < subset.Count; j++) {
				extended.Add(subset[j] + text[i]);
			}
			
			subset.AddRange(extended);
		}
		
		subset.Add(""+text[text.Length-1]);
		subset = SelectionSort(subset);
		
		return subset;
	}
	
	public static List<string> SelectionSort(List<string> array) {
		int len = array.Count;
		string temp;
		int position, i;
		
		for (int j = 0; j < len - 1; j++) {
			position = j;
			
			for(i = j + 1; i < len; i++) {
				if(array[i].Length < array[position].Length) {
					position = i;
				}
			}
			
			temp = array[j];
			array[j] = array[position];
			array[position] = temp;
		}
		
		return array;
	}

	public static void lookAtTarget(MonoBehaviour mono, GameObject current, GameObject target, float rotationSpeed, bool rotateY, Action callback)
	{
		mono.StartCoroutine(lookAtRoutine(current, target, rotationSpeed, rotateY, callback));
	}
	
	private static IEnumerator lookAtRoutine(GameObject current, GameObject target, float rotationSpeed, bool rotateY, Action callback)
	{
		Vector3 curPos = current.transform.position;
		Vector3 targetPos = target.transform.position;
		
		bool Looking = false;
		while(!Looking)
		{
			yield return new WaitForEndOfFrame();
			targetPos = target.transform.position;
			Vector3 newRotation = Quaternion.LookRotation(targetPos - curPos).eulerAngles;
			
			if(rotateY)
			newRotation.x = newRotation.z = 0;
			
			current.transform.rotation = Quaternion.Slerp(current.transform.rotation, 
			                                              Quaternion.Euler(newRotation), 
			                                              rotationSpeed * Time.deltaTime);
			
			Looking = isLooking(current.transform, target.transform);
		}
		
		
		if(callback != null)
			callback();
	}
	
	private static bool isLooking(Transform transform, Transform target)
	{
		Vector3 diff = target.position - transform.position;
		Vector3 fwd = transform.forward;
		
		float angle = Vector3.Angle(fwd, diff);
		
		if(angle < 5)
		{
			Debug.Log("facing");
			return true;
		}
		return false;
	}
	
}
