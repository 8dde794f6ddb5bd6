/*
 * Draws a screen-space health bar at this object's position every OnGUI call, and stops drawing
 * once the game is over.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour {
	private const float width = 28;
	private const float height = 4;
	
	public Vector2 positionOffset = new Vector2(0,0);
	public Texture2D bgTexture;
	public Texture2D barTexture;
	private float health;


	// Use this for initialization
	void Start () {
	}
	
	void OnGUI()
	{
		if(Constants.isGameOver)
		{
			return;
		}
		Vector3 position = Camera.main.WorldToScreenPoint(transform.position);
		// Screen points measure y from the bottom, but GUI rects measure it from the top, so y is
		// flipped.
		position.y = Screen.height - position.y;
		GUI.DrawTexture(new Rect(position.x + positionOffset.x,position.y + positionOffset.y,width,8),bgTexture,ScaleMode.ScaleAndCrop,true,0);		
		
		// The fill is 28 times health wide, so health acts as a 0 to 1 fraction. For example, 0.5
		// gives a 14-pixel bar drawn 2 pixels below the top of the background.
		GUI.DrawTexture(new Rect(position.x + positionOffset.x,position.y + positionOffset.y + 2,width * health,height),barTexture,ScaleMode.ScaleAndCrop,true,0);	
	}
	
	public void setHealth(float pHealth)
	{
		// Negative values clamp to zero; values above 1 are not clamped and would overflow the
		// background.
		health = pHealth <= 0? 0f:pHealth;
	}
}
