using UnityEngine;

/// <summary>
/// Drag scrolling of a list along y, the twin of HorizontalScroll. The list sits below its first item and
/// rises to show the rest. Positions are local, so scrolling holds while the list's box slides.
/// </summary>
public class VerticalScroll : MonoBehaviour
{
	public Vector3 maxTopPos;
	Vector3 startPos;
	Vector2 deltaPos;
	
	public bool bCanUpdate { get; set; }
	
	float transSpeed = 20.0f;
	Vector3 speed = new Vector3();
	
	void Update()
	{
		// Stays idle until CalculateMaxPosition has run on a filled list.
		if(!bCanUpdate)
			return;
		
		UpdateMobileMovement();
	}
	
	void UpdateMobileMovement()
	{
		if(deltaPos != Vector2.zero)
		{
			speed = new Vector3(deltaPos.x, deltaPos.y, 0);
			transform.localPosition += new Vector3(0, speed.y * transSpeed, 0);
		}
		else
		{
			speed = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 5.0f);
			float moveY = speed.y * transSpeed * Time.deltaTime;
			
			if(Mathf.Abs(moveY) <= 1.0f)
				moveY = 0.0f;
			
			// Past either bound the list eases back to it.
			if (transform.localPosition.y > maxTopPos.y)
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, maxTopPos, 5.0f * Time.deltaTime);
			}
			else if(transform.localPosition.y < startPos.y)
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, startPos, 5.0f * Time.deltaTime);
			}
			else
			{
				Vector3 tmpPos = transform.localPosition;
				tmpPos.y += moveY;
				transform.localPosition = tmpPos;
			}
		}
	}
	
	void OnEnable()
	{
		Messenger<TouchInfo>.AddListener("ClickOnEmptyArea", new Callback<TouchInfo>(OnClicked));
		Messenger<Vector2>.AddListener("MovedOnEmptyArea", new Callback<Vector2>(OnMoved));
		Messenger<TouchInfo>.AddListener("ClickedOnEmptyArea", new Callback<TouchInfo>(OnEnded));
	}
	
	void OnDisable()
	{
		Messenger<TouchInfo>.RemoveListener("ClickOnEmptyArea", new Callback<TouchInfo>(OnClicked));
		Messenger<Vector2>.RemoveListener("MovedOnEmptyArea", new Callback<Vector2>(OnMoved));
		Messenger<TouchInfo>.RemoveListener("ClickedOnEmptyArea", new Callback<TouchInfo>(OnEnded));
	}
	
	public void OnClicked(TouchInfo touch)
	{
		deltaPos = Vector2.zero;
	}
	
	public void OnMoved(Vector2 pos)
	{
		deltaPos = pos;
	}
	
	public void OnEnded(TouchInfo touch)
	{
		deltaPos = Vector2.zero;
	}
	
	/// <summary>
	/// Called once the list is filled. The rise allowed is the list's length less about four and a half items,
	/// none for a short list.
	/// </summary>
	public void CalculateMaxPosition()
	{
		if(transform.childCount > 0)
		{
			bCanUpdate = true;
			startPos = transform.localPosition;
			float length = Mathf.Abs(transform.GetChild(transform.childCount - 1).localPosition.y);
			maxTopPos = startPos;
			maxTopPos.y += Mathf.Max(0.0f, length - length / transform.childCount * 4.5f);
		}
	}
}
