/*
 * Gathers the ParticleEmitter components on direct children, fires them together, then returns
 * this object to the pool.
 */
using UnityEngine;
using System.Collections;

public class ParticleController : MonoBehaviour
{	
	protected ArrayList emitters;
	protected Transform parentObject;
	protected int emitterCount;

	protected virtual void Initialise()
	{	
		foreach(Transform child in transform) 
		{		
			if(child.GetComponent<ParticleEmitter>() != null) 
			{
				emitters.Add(child.GetComponent<ParticleEmitter>());
				emitterCount++;					
			}
		}
		
	}
	void Awake()
	{
		emitters = new ArrayList();
		// The list must exist first because the virtual Initialise, possibly overridden, fills it.
		Initialise();
	}
	
	public virtual void StartEmitter(float stopTime = 1.0f) {
		foreach (ParticleEmitter emitter in emitters) {
			emitter.Emit();
		}
		// A stopTime of zero skips the automatic despawn.
		if(stopTime != 0)
			Invoke ("StopEmitter",stopTime);
	}
	
	public virtual void StopEmitter() {
		PoolManager.Pools["ObjectPool"].Despawn(transform);
	}
	
	public virtual void SetDuration(float time = 3.0f) {	
	}
}
