using UnityEngine;
using System.Collections;

/// <summary>
/// A Quad UI object with an intro and an outro. Initialise tweens it from its start to its end
/// position and Destroy tweens it back; each tween reports through iTween's oncomplete, so
/// "ButtonInitialised" and "ButtonDestroyed" always arrive after the call that started them. The
/// object itself is never removed here; the menus' Delete does that.
/// </summary>
public class QuadBase : EventDispatcher
{
	#region Protected Member Variables
	protected Vector3 startPos;
	protected Vector3 endPos;
	protected Vector3 startScale;
	// Set by the scale intro of QuadButton; the outro then shrinks back instead of moving.
	protected bool bScaleTransition;
	protected float transitionTime;
	protected float delay;
	protected iTween.EaseType easeType;
	protected TransitionType transType;
	#endregion

	#region Public Functions
	/// <summary>
	/// The ease of the next tween; the menus set it just before Destroy.
	/// </summary>
	public iTween.EaseType EaseType
	{
		set { easeType = value; }
	}

	public virtual void Initialise(GameObject receiver, TransitionType type, Vector3 startPos, Vector3 endPos, string text, iTween.EaseType easeType, float transitionTime, float delay)
	{
		this.startPos = startPos;
		this.endPos = endPos;
		this.transitionTime = transitionTime;
		this.delay = delay;
		this.easeType = easeType;
		this.transType = type;
		SetListenerObject(receiver);

		StartTween(false, endPos, transitionTime, "OnTweenFinished");
	}

	/// <summary>
	/// No end position: the object stays in place and reports once the transition time is over.
	/// </summary>
	public void Initialise(GameObject receiver, TransitionType type, Vector3 pos, string text, iTween.EaseType easeType, float transitionTime, float delay)
	{
		Initialise(receiver, type, pos, pos, text, easeType, transitionTime, delay);
	}

	/// <summary>
	/// The outro takes half the intro time. A new tween of the same kind replaces a running intro,
	/// so an intro cut short never reports.
	/// </summary>
	public void Destroy()
	{
		if (bScaleTransition)
			StartTween(true, startScale, transitionTime * 0.5f, "OnDestroyed");
		else
			StartTween(false, startPos, transitionTime * 0.5f, "OnDestroyed");
	}
	#endregion

	#region Protected Functions
	protected void StartTween(bool bScale, Vector3 target, float time, string onComplete)
	{
		Hashtable transitionArgs = new Hashtable();
		transitionArgs.Add(bScale ? "scale" : "position", target);
		transitionArgs.Add("time", time);
		transitionArgs.Add("delay", delay);
		transitionArgs.Add("easetype", easeType);
		// iTween calls this by name on this object when the tween ends.
		transitionArgs.Add("oncomplete", onComplete);
		transitionArgs.Add("ignoretimescale", true);

		if (bScale)
			iTween.ScaleTo(gameObject, transitionArgs);
		else
			iTween.MoveTo(gameObject, transitionArgs);
	}
	#endregion

	#region Tween Callbacks
	// Protected, so that the by-name call finds them on every subclass.
	protected void OnTweenFinished()
	{
		Messenger<bool>.Invoke("ButtonInitialised", true);
	}

	protected void OnDestroyed()
	{
		Messenger<bool>.Invoke("ButtonDestroyed", true);
	}
	#endregion
}
