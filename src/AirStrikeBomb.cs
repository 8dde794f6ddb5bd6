/*
 * Moves one falling bomb: dropBomb shows the mesh, switches off its particles and starts a
 * per-frame descent toward the player's height. Within half a unit it plays the sound, hides the
 * mesh, enables the particle collider and emission, and calls Recycle after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class AirStrikeBomb : MonoBehaviour {

	private const float RECYCLE_TIME = 1.5f;

	public ParticleEmitter particles;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private float speed = 30f;
	private float playerY;
	private float diff;

	private void onSpawn(){
		renderer.enabled = true;
		particles.emit = false;
		// The emitter object's collider stays off during the fall and is enabled only at the
		// explosion.
		particles.collider.enabled = false;
	}

	public void dropBomb(float pY) {
		onSpawn ();
		playerY = pY;
		StartCoroutine ("drop");
	}

	IEnumerator drop(){

		while (true) {
			yield return new WaitForEndOfFrame();

			diff = Mathf.Abs(transform.position.y-playerY);

			transform.Translate (0, -(speed * Time.deltaTime), 0);

			// diff is taken before this frame's move, so the bomb can stop one step below the
			// player's height. At speed 30 and 60 frames per second that step is 0.5 units.
			if(diff <= 0.5f){
				StopCoroutine("drop");
				playExplosion();
			}
			yield return Methods._sync(this);
		}
	}

	private void playExplosion() {

		Methods.playSound (audio);
		renderer.enabled = false;
		particles.collider.enabled = true;
		particles.emit = true;
		StartCoroutine ("recycleBomb");
	}

	IEnumerator recycleBomb() {
		yield return new WaitForSeconds (RECYCLE_TIME);
		//Recycle
		this.Recycle ();
	}
}
