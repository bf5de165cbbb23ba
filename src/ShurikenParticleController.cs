using UnityEngine;

public class ShurikenParticleController : ParticleController
{	
	/// <summary>
	/// This fills the same list with ParticleSystem children. The base StartEmitter casts to
	/// ParticleEmitter, so this override is required.
	/// </summary>
	protected override void Initialise()
	{	
		foreach(Transform child in transform) 
		{		
			if(child.GetComponent<ParticleSystem>() != null) 
			{
				print ("Adding to emitter list");
				emitters.Add(child.GetComponent<ParticleSystem>());
				emitterCount++;	
			}
		}
		
	}
	
	public override void StartEmitter (float stopTime = 1.0f)
	{
		foreach (ParticleSystem emitter in emitters) {
			emitter.Emit(1);
		}
		// Unlike the base, this schedules the despawn even when stopTime is 0.
		Invoke ("StopEmitter",stopTime);
	}
	
	public override void SetDuration (float time = 3.0f)
	{
	}
}
