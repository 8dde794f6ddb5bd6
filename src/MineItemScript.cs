/*
 * Pooled mine that remembers its grid slot and damage and hides itself when recycled. After a
 * delay it reports its row and column through OnMineRecycled, then calls Recycle.
 */
using UnityEngine;
using System.Collections;

public class MineItemScript : MonoBehaviour
{
	// Destroyed Listener
	public static event System.Action<int, int> OnMineRecycled;

	public ParticleEmitter particles;

	private int row, col;
	private float damage;
	private float recycleWait;

	public void onSpawn(int pRow, int pCol, float pDamage, Vector3 pos)
	{
		transform.position = pos;
		row = pRow;
		col = pCol;
		damage = pDamage;
		
		name = "Mine";
		renderer.enabled = true;
		collider.enabled = true;
	}
	
	public void onRecycle()
	{
		renderer.enabled = false;
		collider.enabled = false;
		particles.emit = true;
		// Gives the particles 1.5 seconds to play before the slot is reported free.
		recycleWait = 1.5f; 
		StartCoroutine("disableItem");
	}

	public void onSimpleRecycle()
	{
		// No delay and no particles, but the slot is still reported through the event.
		recycleWait = 0;
		StartCoroutine("disableItem");
	}
	
	IEnumerator disableItem()
	{
		yield return new WaitForSeconds(recycleWait);
		if (OnMineRecycled != null) {
			OnMineRecycled(row, col);
		}
		particles.emit = false;
		this.Recycle();
	}
		
	// Get Set
	public float Damage
	{
		get { return damage; }
		set { damage = value; }
	}
}
