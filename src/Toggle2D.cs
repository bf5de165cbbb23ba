using UnityEngine;

/// <summary>
/// A Quad UI toggle button. It takes no receiver when initialised.
/// </summary>
public class Toggle2D : QuadButton
{
	public void Initialise(TransitionType type, Vector3 startPos, Vector3 endPos, string text, iTween.EaseType easeType, float transitionTime, float delay)
	{
		base.Initialise(null, type, startPos, endPos, text, easeType, transitionTime, delay);
	}
}
