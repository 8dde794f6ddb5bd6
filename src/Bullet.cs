using UnityEngine;

/// <summary>
/// A pooled bullet. It flies along its forward from the moment it is spawned; a follow shot turns
/// toward its target each frame until it is within the tolerance. A player bullet hurts the enemy
/// it touches, an enemy bullet the player; either then leaves an explosion there and goes back to
/// its pool.
/// </summary>
public class Bullet : MonoBehaviour
{
	public Explosion explosionPrefab;
	public float shootSpeed = 10;

	private bool isPlayerBullet = true;
	private float damage;
	private GameObject target;
	private float followTolerance;

	public void onSpawn(bool pIsPlayerBullet, float pDamage)
	{
		isPlayerBullet = pIsPlayerBullet;
		damage = pDamage;
		target = null;
	}

	public void fire()
	{
		target = null;
	}

	public void startFollowShot(GameObject pTarget, float pSpeed, float pTolerance)
	{
		target = pTarget;
		shootSpeed = pSpeed;
		followTolerance = pTolerance;
	}

	void Update()
	{
		if(target != null)
		{
			Vector3 toTarget = target.transform.position - transform.position;
			if(toTarget.magnitude > followTolerance)
			{
				transform.rotation = Quaternion.LookRotation(toTarget);
			}
			else
			{
				target = null;
			}
		}
		transform.position += transform.forward * shootSpeed * Time.deltaTime;
	}

	void OnTriggerEnter(Collider collider)
	{
		if(isPlayerBullet)
		{
			BaseSharkScript shark = collider.GetComponent<BaseSharkScript>();
			EnemyScript enemy = collider.GetComponent<EnemyScript>();
			if(shark != null)
			{
				shark.setDamage(damage);
			}
			else if(enemy != null)
			{
				enemy.setDamage(damage);
			}
			else
			{
				return;
			}
		}
		else
		{
			PlayerScript player = collider.GetComponent<PlayerScript>();
			if(player == null)
			{
				return;
			}
			player.setDamage(damage, false);
		}
		explosionPrefab.Spawn(transform.position);
		this.Recycle();
	}
}
