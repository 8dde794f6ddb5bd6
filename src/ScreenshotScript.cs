using UnityEngine;

public class ScreenshotScript : MonoBehaviour {

	private int count = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Space))
		{
			Application.CaptureScreenshot("screenshot" + count++ + ".png");
		}
	}
}
