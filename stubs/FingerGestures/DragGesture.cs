// Stand-in for FingerGestures' drag gesture (DragGesture): how far the pointer moved since the last report.
using UnityEngine;

public class DragGesture
{
	public Vector2 DeltaMove;
}
