/*
 * Plays short two-step tweens on the local Z axis. Each public call moves a gun object to one
 * offset, then its completion callback moves it to a second resting offset.
 */
using UnityEngine;

public class GunAnimScript : MonoBehaviour {
		public GameObject Gun1Parent;
		public GameObject Gun2Parent;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

		public void Gun1Call()
		{
						LeanTween.moveLocalZ(Gun1Parent, -.0377f, 0.35f).setOnComplete(Gun1Done);
				}
		

		void Gun1Done()
	{
						LeanTween.moveLocalZ(Gun1Parent, 0f, 0.15f);
				}

		public void Gun2Call()
		{
				LeanTween.moveLocalZ(Gun2Parent,1.85f, 0.13f).setOnComplete(Gun2Done);
		}

		void Gun2Done()
	{
				LeanTween.moveLocalZ(Gun2Parent, 1.9f, 0.15f); 
		}

		public void Gun4Call()
		{
				// Unlike the other two calls, this tweens the object this component sits on, not
				// an assigned parent field.
				LeanTween.moveLocalZ(gameObject, -.07259f, 0.35f).setOnComplete(Gun4Done);
		}

		void Gun4Done()
	{
				LeanTween.moveLocalZ(gameObject, -.07119f, 0.15f);
		}
}
