// Stand-in for the FingerGestures library's main class: the swipe direction enum.
public class FingerGestures
{
	public enum SwipeDirection
	{
		None,
		Right,
		Left,
		Up,
		Down
	}
}
