using UnityEngine;

/// <summary>
/// A tappable Quad UI button. A tap (press and release on it, see QuadUI) sends every registered
/// event while the button is activated. The caption is the tk2dTextMesh on a child object; icons
/// are spawned as children in front of it.
/// </summary>
public class QuadButton : QuadBase
{
	#region Private Member Variables
	private bool activated = true;
	private GameObject iconObj;
	#endregion

	#region Public Functions
	public string Text
	{
		set
		{
			tk2dTextMesh caption = GetComponentInChildren<tk2dTextMesh>();
			// Icon-only buttons have no caption.
			if (caption != null)
			{
				caption.text = value;
				caption.Commit();
			}
		}
	}

	public bool bActivated
	{
		get { return activated; }
	}

	public override void Initialise(GameObject receiver, TransitionType type, Vector3 startPos, Vector3 endPos, string text, iTween.EaseType easeType, float transitionTime, float delay)
	{
		base.Initialise(receiver, type, startPos, endPos, text, easeType, transitionTime, delay);
		Text = text;
	}

	/// <summary>
	/// The button stays at pos and grows from startScale to endScale; Destroy shrinks it back.
	/// </summary>
	public void Initialise(GameObject receiver, TransitionType type, Vector3 pos, float startScale, float endScale, string text, iTween.EaseType easeType, float transitionTime, float delay)
	{
		this.startPos = pos;
		this.endPos = pos;
		this.startScale = new Vector3(startScale, startScale, startScale);
		this.bScaleTransition = true;
		this.transitionTime = transitionTime;
		this.delay = delay;
		this.easeType = easeType;
		this.transType = type;
		SetListenerObject(receiver);
		Text = text;

		transform.localScale = this.startScale;
		StartTween(true, new Vector3(endScale, endScale, endScale), transitionTime, "OnTweenFinished");
	}

	public void ActivateIcon(IconType type)
	{
		iconObj = (GameObject)Instantiate(MenuResources.Icons[(int)type], transform.position + new Vector3(0, 0, -2), Quaternion.identity);
		iconObj.transform.parent = transform;
		iconObj.transform.localPosition = new Vector3(0, 0, -2);
		iconObj.transform.localScale = new Vector3(1, 1, 1);
	}

	public void SetIconScale(Vector3 scale)
	{
		iconObj.transform.localScale = scale;
	}

	public void Activate()
	{
		activated = true;
	}

	/// <summary>
	/// The button still blocks taps on what lies under it, but sends no events.
	/// </summary>
	public void Deactivate()
	{
		activated = false;
	}

	/// <summary>
	/// Invisible and out of the raycast; sends no "ButtonDestroyed".
	/// </summary>
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Called by QuadUI when a press on this button is released on it.
	/// </summary>
	public void TouchReleased()
	{
		if (activated)
			DispatchEvents();
	}
	#endregion
}
