using UnityEngine;

public class TailOscillation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loops the tail to 30 degrees of local yaw and back, two seconds per leg.
		LeanTween.rotateLocal(this.gameObject, new Vector3(0,30,0), 2).setLoopPingPong();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
