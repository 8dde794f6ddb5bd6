// Stand-in for the 2D Toolkit sprite (tk2dSprite): keeps its colour and the sprite it shows.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int spriteId;

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}
}
