using UnityEngine;

public class SideFinRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Swings the fin's y rotation to -5 degrees and back, two seconds per leg, forever.
		LeanTween.rotateY(this.gameObject, -5, 2).setLoopPingPong();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
