/*
 * Starts an endless LeanTween ping-pong rotation to 15 degrees about local Z. Each leg lasts ten
 * minus the stored ship stability.
 */
using UnityEngine;

public class ShipWobble : MonoBehaviour {

	public float wobbleSpeed;
	private float wobbleAmount = 15f;
	private float baseSpeed = 5f;
	
	void Awake () {
		
	}
	
	public void startWobble () {
		wobbleSpeed = baseSpeed + (baseSpeed - PreferenceManager.getShipStability());
		Vector3 wobble = new Vector3(0, 0, wobbleAmount);
		LeanTween.rotateLocal(this.gameObject, wobble, wobbleSpeed).setLoopPingPong();
	}
}
