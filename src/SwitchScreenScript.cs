/*
 * Sets the shared scene state to loading, then loads the New_Swamp scene.
 */
using UnityEngine;

public class SwitchScreenScript : MonoBehaviour {
	
	void Start () {
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Application.LoadLevel("New_Swamp");
	}
	
	void Update () {
	}
}
