using UnityEngine;

public class CrocodileMovement : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

}
