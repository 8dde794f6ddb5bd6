/*
 * Plays crocodile clips on the object's Animation component by state. Each AnimationState maps to
 * a clip name. PlayAnimation records the state, sets that clip to loop or play once, and starts it
 * by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrocodileAnimator : MonoBehaviour {

	#region ENUM
	public enum AnimationState
	{
		BITE_ATTACK,
		DIE,
		IDLE,
		SWIM,
		WALK
	}
	#endregion

	#region CONSTANTS

	/// <summary>
	/// Every enum member needs an entry here, or the lookup in PlayAnimation throws
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<AnimationState, string> AnimationState_AnimationClip_Mapping = new Dictionary<AnimationState, string>()
	{	
		{ AnimationState.BITE_ATTACK,		"Bite_Attack"   },
		{ AnimationState.DIE,  				"Die" 		    },
		{ AnimationState.IDLE,		            "Idle"  	    },
		{ AnimationState.SWIM, 				"Swim" 		    },
		{ AnimationState.WALK, 				"Walk" 		    }
	};
	#endregion

	#region FIELDS
	
	private Animation _Animation;
	private AnimationClip _AnimationClip;

	#endregion

	public AnimationState CurrentAnimationState
	{
		get;
		set;
	}

	void OnEnable()
	{
		// Fetched on each enable, so PlayAnimation and StopAnimation need OnEnable to have run
		// first.
		_Animation = GetComponent<Animation>();
	}

	public void PlayAnimation (AnimationState state, bool looping)
	{
			
		CurrentAnimationState = state;
		
		_AnimationClip = _Animation.GetClip(AnimationState_AnimationClip_Mapping[state]);
		
		// The wrap mode is set before each Play, so the looping flag from the latest call applies
		// to that clip.
		_AnimationClip.wrapMode = looping ? WrapMode.Loop : WrapMode.Once; 

		_Animation.Play (AnimationState_AnimationClip_Mapping[state]);
	}


	public void StopAnimation () {
		_Animation.Stop();

	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
