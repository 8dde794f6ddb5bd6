// Stand-in for the 2D Toolkit sprite animator (tk2dSpriteAnimator): remembers which clip it plays.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string defaultClipName = "";
	public string currentClipName = "";

	public void Play()
	{
		Play(defaultClipName);
	}

	public void Play(string name)
	{
		currentClipName = name;
	}
}
