/*
 * Moves the object with the arrow keys at 10 units per second: left and right shift it diagonally
 * in the horizontal plane (x and z change in opposite directions), and up and down change its
 * height.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	private float posX;
	private float posZ;
	private float posY;

	private int camera_velocity = 10;

	void Start () {
		// The position is read only once here, so any move another script makes to the transform
		// is overwritten on the next key press.
		posX = transform.position.x;
		posY = transform.position.y; 
		posZ = transform.position.z;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey(KeyCode.LeftArrow)) {
			posX -= camera_velocity * Time.deltaTime;
			posZ += camera_velocity * Time.deltaTime;
			transform.position = new Vector3(posX, posY, posZ);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			posX += camera_velocity  * Time.deltaTime;
			posZ -= camera_velocity  * Time.deltaTime;
			transform.position = new Vector3 (posX, posY, posZ);
		}

		if (Input.GetKey (KeyCode.UpArrow)) {
			posY += camera_velocity * Time.deltaTime;
			transform.position = new Vector3(posX, posY, posZ);
		}
		if (Input.GetKey (KeyCode.DownArrow)) {
			posY -= camera_velocity * Time.deltaTime;
			transform.position = new Vector3(posX, posY, posZ);
		}
		
	}
}
