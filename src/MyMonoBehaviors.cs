/*
 * Base behaviour that forwards Unity's Awake, Start and Update to virtual hooks for subclasses,
 * and plays animation clips named after OtherAnimType values.
 */
using UnityEngine;

public class MyMonoBehaviors : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Initialise();
	}
	
	void Awake () {
		InitialiseAwake();
	}
	
	// Update is called once per frame
	void Update () {
		ObjectUpdate();
	}
	
	protected virtual void Initialise(){}
	protected virtual void InitialiseAwake(){}
	protected virtual void ObjectUpdate(){}
	
	public void PlayOtherAnimation(OtherAnimType type,WrapMode wrapMode = WrapMode.Loop){
		// The clip name must match the enum value exactly.
		animation.CrossFade(type.ToString(),0.02f);	
		animation[type.ToString()].wrapMode = wrapMode;
	}
	
	public void StopAllAnimation(){
		animation.Stop();
	}
	
	/// <summary>
	/// Only Anim_LevelGroup_Over is stopped, and any other type does nothing.
	/// </summary>
	public void StopOtherAnimation(OtherAnimType type){
		switch(type){
			case OtherAnimType.Anim_LevelGroup_Over:
				animation.Stop("Anim_LevelGroup_Over"); 
				break;
			
			default : break;
		}
	}
}
