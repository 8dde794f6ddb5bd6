/*
 * Draws a screen-centred box that changes its label while the cube's screen position lies inside
 * it.
 */
using UnityEngine;

public class RectScript : MonoBehaviour {

	private Rect aimRect;

	public float width;
	public float height;

	public GameObject cubePos;

	public Vector3 newPos;


	// Use this for initialization
	void Start () {
		aimRect = new Rect(Screen.width/2 - width/2, Screen.height/2 - height/2, width, height);

	}
	
	void OnGUI () {
		Vector3 newPos = Camera.main.WorldToScreenPoint(cubePos.transform.position);
		// WorldToScreenPoint measures y from the bottom, while GUI rects measure it from the top,
		// so y is flipped before the Contains test.
		newPos.y = Screen.height - newPos.y;

		if(aimRect.Contains(newPos))
		{
			GUI.Box(aimRect,"Box In Rect");
		}
		else
			GUI.Box(aimRect,"This is a title");
	}
}
