using UnityEngine;

public class OpenMouthUpperJaw : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Ping-pongs to +40 degrees on local z and back, one second per leg, the opposite sign to
		// the lower jaw.
		LeanTween.rotateLocal(this.gameObject, Vector3.forward*40, 1).setLoopPingPong();
	}

	public void openJaw()
	{
		LeanTween.rotateLocal(this.gameObject, Vector3.forward*15, 1).setLoopClamp().setRepeat(2);
	}

	public void closeJaw()
	{
		LeanTween.rotateLocal(this.gameObject, Vector3.back*15, 1);
	}

	// Update is called once per frame
	void Update () {
	
	}

}
