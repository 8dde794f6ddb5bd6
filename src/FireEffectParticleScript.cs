/*
 * Moves a pooled fire effect forward every frame while it shrinks to zero over recycleTime, and
 * recycles it when the shrink ends.
 */
using UnityEngine;
using System.Collections;

public class FireEffectParticleScript : MonoBehaviour {
	public float recycleTime;
	public float movementSpeed;
	public Material currentMaterial;
	public Texture[] fireTextures;

	
	
	public void fire(Vector3 angle, int matId){
		// matId counts from 1, so matId 1 picks fireTextures[0].
		currentMaterial.mainTexture = fireTextures[matId - 1];
		transform.eulerAngles = angle;
		StartCoroutine(fireCoroutine());
		// The scale is reset to one before the shrink tween, so a reused effect does not start
		// from the zero scale left by its last run.
		this.transform.localScale = Vector3.one;
		LeanTween.scale(gameObject, Vector3.zero, recycleTime).setOnComplete(OnScaleComplete);
	}

	private void OnScaleComplete() {
		this.Recycle();
	}

	
	private IEnumerator fireCoroutine(){
		while(true){
			yield return new WaitForEndOfFrame();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}
}
