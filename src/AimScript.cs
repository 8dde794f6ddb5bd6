/*
 * Rotates this object while the left mouse button is held: each frame, the cursor's movement since
 * the previous frame is added to the x and y Euler angles, and z is forced to zero.
 */
using UnityEngine;

public class AimScript : MonoBehaviour {
	public float moveSpeed;
	private bool isMouseDown;
	private Vector3 curPos, prevPos;
	private Vector3 differenceVect;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			isMouseDown = true;
			curPos = Input.mousePosition;
		}
		
		if (Input.GetMouseButtonUp(0)) {
			isMouseDown = false;
		}
		
		if (isMouseDown) {
			prevPos = curPos;
			curPos = Input.mousePosition;
			differenceVect = (prevPos - curPos);
			
			Vector3 vec = transform.eulerAngles;
			transform.eulerAngles = new Vector3(vec.x + differenceVect.x, vec.y + differenceVect.y, 0f);
		}
	}
}
