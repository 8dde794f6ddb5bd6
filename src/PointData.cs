using UnityEngine;

public class PointData : MonoBehaviour 
{
	public float delay;				// the delay to the next point only - set in the inspector
	public float moveSpeed = -1f;
	public float rotSpeed = -1f;
	
	public Vector3 getPos()
	{
		return transform.position;
	}
}
