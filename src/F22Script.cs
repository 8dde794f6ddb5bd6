using UnityEngine;

public class F22Script : MonoBehaviour {
	/// <summary>
	/// Path points in travel order, passed to iTween.PutOnPath.
	/// </summary>
	public Transform[] WayPoints;
	// Use this for initialization
	void Start () {
	iTween.PutOnPath(gameObject,WayPoints,1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
