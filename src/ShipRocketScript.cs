/*
 * Flies a rocket in two phases once fire is called. It tilts to -60 degrees about x and moves
 * along its forward axis for about three seconds. It then turns once toward the target's position
 * at that moment and flies straight with no further steering. The damage is only stored and
 * returned by getDamage.
 */
using UnityEngine;
using System.Collections;

public class ShipRocketScript : MonoBehaviour {

	public float movementSpeed;
	private int 		damage;
	private Transform 	targetTransform;

	private float	timer = 0;
	private float	fireTime = 3f;

	public void fire(int pDamage, Transform target){
		damage = pDamage;
		targetTransform = target;
		transform.eulerAngles = new Vector3(-60,0,0);
		StartCoroutine(goUpCoroutine());
	}

	public int getDamage(){
		return damage;
	}

	IEnumerator goUpCoroutine() {

		while(timer <= fireTime){
			yield return new WaitForEndOfFrame();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			timer += Time.deltaTime;
			yield return Methods._sync(this);
		}
		// Resetting the timer lets a later fire call get the full climb again.
		timer = 0;
		transform.LookAt(targetTransform.position);

		while(true){
			yield return new WaitForEndOfFrame();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}
}
