using UnityEngine;
using System;

using Object = UnityEngine.Object;

/// <summary>
/// This is a helper class to provide sprite frame animation for the coin.
/// Ideally this would be part of the spawned prefab.
/// </summary>
public class tk2dTileMapDemoCoin : MonoBehaviour
{
    public tk2dSpriteAnimator animator;
	
	/// <summary>
	/// The animator starts disabled and only runs while the renderer is visible to some camera.
	/// </summary>
	void Awake() {
	    // Without an assigned animator the coin disables itself.
	    if (animator == null) {
		    Debug.LogError("Coin - Assign animator in the inspector before proceeding.");
		    this.enabled = false;
		} else {
	        animator.enabled = false;
	    }		
	}
	
	void OnBecameInvisible() { 
		if (animator.enabled) animator.enabled = false;
	}	
	
	void OnBecameVisible() { 
		if (!animator.enabled) animator.enabled = true;
	}	
}
