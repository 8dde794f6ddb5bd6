using UnityEngine;

public class AI : MonoBehaviour {
	
	public Transform target;
	/// <summary>
	/// Target and self must both be assigned; the destination is reset every frame so the agent
	/// keeps chasing a moving target.
	/// </summary>
	public NavMeshAgent self; 

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		self.destination = target.transform.position;
		
	}
	
}
