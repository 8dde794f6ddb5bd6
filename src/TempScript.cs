/*
 * Builds an AsLevelManager with 50 at start, then runs an empty loop.
 */
using UnityEngine;

public class TempScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		AsLevelManager manager = new AsLevelManager(50);

		for (int i = 1; i < manager.getTotalEnemies(); i++) {
		}
	
	}
	

}
