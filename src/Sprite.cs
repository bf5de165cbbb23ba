using UnityEngine;

/// <summary>
/// A Quad UI sprite with the same intro and outro as QuadBase, initialised without a receiver.
/// </summary>
public class Sprite : QuadBase
{
	public void Initialise(TransitionType type, Vector3 startPos, Vector3 endPos, string text, iTween.EaseType easeType, float transitionTime, float delay)
	{
		base.Initialise(null, type, startPos, endPos, text, easeType, transitionTime, delay);
	}

	public void Initialise(TransitionType type, Vector3 pos, string text, iTween.EaseType easeType, float transitionTime, float delay)
	{
		base.Initialise(null, type, pos, text, easeType, transitionTime, delay);
	}
}
