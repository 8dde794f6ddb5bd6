using UnityEngine;

public class OpenMouthLowerJaw : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Ping-pongs the jaw between its start angle and -70 degrees on local z, one second per
		// leg, with no end.
		LeanTween.rotateLocal(this.gameObject, Vector3.forward*-70, 1).setLoopPingPong();
	}
	
	public void openJaw(){
		// Clamp looping restarts from the start angle, so this turn plays twice.
		LeanTween.rotateLocal(this.gameObject, Vector3.forward*-15, 1).setLoopClamp().setRepeat(2);
	}

	public void closeJaw()
	{
		LeanTween.rotateLocal(this.gameObject, Vector3.back*-15, 1).setLoopClamp().setRepeat(2);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
