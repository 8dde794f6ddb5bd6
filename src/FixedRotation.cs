/// <summary>
/// Stores the world rotation from Awake and puts it back in LateUpdate, after each frame's updates.
/// </summary>
public class FixedRotation : UnityEngine.MonoBehaviour {

	private UnityEngine.Quaternion rotation;

	void Awake() {
		rotation = transform.rotation;
	}

	void LateUpdate() {
		transform.rotation = rotation;
	}

}
