// Stand-in for FingerGestures' drag recognizer (DragRecognizer): while the primary mouse button is held,
// each frame the pointer moved raises OnGesture with that move.
using UnityEngine;

public class DragRecognizer : MonoBehaviour
{
	public event System.Action<DragGesture> OnGesture;

	private bool dragging;
	private Vector3 lastPosition;

	void Update()
	{
		if (!Input.GetMouseButton(0))
		{
			dragging = false;
			return;
		}
		Vector3 position = Input.mousePosition;
		if (!dragging)
		{
			dragging = true;
			lastPosition = position;
			return;
		}
		Vector3 move = position - lastPosition;
		lastPosition = position;
		if (move.x == 0f && move.y == 0f)
		{
			return;
		}
		DragGesture gesture = new DragGesture();
		gesture.DeltaMove = new Vector2(move.x, move.y);
		if (OnGesture != null)
		{
			OnGesture(gesture);
		}
	}
}
