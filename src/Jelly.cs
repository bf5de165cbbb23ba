using UnityEngine;

/// <summary>
/// Base game class for our very own jelly block
/// </summary>
public class Jelly : MonoBehaviour 
{
	public CandyType type;

	public void Destroy(bool bAnimation = true)
	{
		if (bAnimation)
			PlayAnimation(CandyAnimType.Anim_CandyDestroy, WrapMode.Once);
	}
	
	//----------------------------------------------------------------------------------------------------------------
	/// <summary>
	/// Plays candy animation based upon the type specified.
	/// </summary>
	/// <param name="type"></param>
	/// <param name="mode"></param>
	public void PlayAnimation(CandyAnimType type, WrapMode mode = WrapMode.Loop)
	{
		// The clip name must match the CandyAnimType name exactly; the 0.2 second cross-fade
		// blends from the clip already playing.
		animation.CrossFade(type.ToString(), 0.2f);	// transition
		animation[type.ToString()].wrapMode = mode;
	}
	
	//----------------------------------------------------------------------------------------------------------------
	/// <summary>
	/// Stop a particular animation clip based on <see cref="Type"/>
	/// </summary>
	/// <param name="type"></param>
	public void StopAnimation(CandyAnimType type)
	{
		// Setting Once lets the clip finish its current pass and end there instead of cutting it
		// off at once.
		animation[type.ToString()].wrapMode = WrapMode.Once;
	}

}
