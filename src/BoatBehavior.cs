using UnityEngine;

/// <summary>
/// Holds no state; Start and Update do nothing.
/// </summary>
public class BoatBehavior : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
