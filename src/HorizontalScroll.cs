/*
 * Scrolls its transform horizontally from drag events sent through Messenger, with inertia after
 * release and an eased return when the position passes either bound. Scrolling stays off until
 * CalculateMaxPosition, run after a delay from Start, records the right bound (startPos) and the
 * left bound (maxTopPos) and sets bCanUpdate. OnMoved stores the drag delta that the movement step
 * reads; OnClicked and OnEnded clear it, which switches that step to inertia and bounds handling.
 */
using UnityEngine;

public class HorizontalScroll : MonoBehaviour
{
	public Vector3 maxTopPos;
	bool bTopReached;
	bool bBottomReached;
	Vector3 startPos;
	Vector2 deltaPos;
	
	public bool bCanUpdate { get; set; }

	float lastXPos, targetXPos;
	float offsetXPos;

	public float lerpSpeed = 1.0f;	
	public float mobileClamp = 0.15f;

	float transSpeed = 20.0f;
	Vector3 speed = new Vector3();

	void Start()
	{
		// Bounds are sampled only after twice GlobalVariables.transitionTime; until then
		// bCanUpdate is false and Update does nothing.
		Invoke("CalculateMaxPosition", GlobalVariables.transitionTime * 2 );
	}

	void Update()
	{
		if(!bCanUpdate)
			return;

		UpdateMobileMovement();
	}

	void UpdateWindowsMovement()
	{
		if (Input.GetMouseButton(0))
		{		
			speed = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
			transform.Translate(speed.x * transSpeed * 30.0f * Time.deltaTime, 0, 0);
		}
		else
		{
			speed = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 1.0f);
			float moveX = speed.x * transSpeed * Time.deltaTime;

			if(Mathf.Abs(moveX) <= 1.0f)
				moveX = 0.0f;
			
			if (transform.position.x < maxTopPos.x)
			{
				transform.position = Vector3.Lerp(transform.position, maxTopPos, 5.0f * Time.deltaTime);
			}
			else if(transform.position.x > startPos.x)
			{
				transform.position = Vector3.Lerp(transform.position, startPos, 5.0f * Time.deltaTime);
			}
			else
			{
				Vector3 tmpPos = transform.position;
				tmpPos.x += moveX;
				transform.position = tmpPos;
			}
		}
	}

	void UpdateMobileMovement()
	{
		if(deltaPos != Vector2.zero)
		{	
			speed = new Vector3(deltaPos.x, deltaPos.y, 0);
			// While dragging, the raw delta times 20 moves the object each frame in local space,
			// with no deltaTime factor.
			transform.Translate(speed.x * transSpeed , 0, 0);
		}
		else
		{
			speed = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 5.0f);
			float moveX = speed.x * transSpeed * Time.deltaTime;

			// Inertia steps under one unit are dropped: speed.x 3 at deltaTime 0.016 gives 0.96
			// and stops, while speed.x 5 gives 1.6 and moves.
			if(Mathf.Abs(moveX) <= 1.0f)
				moveX = 0.0f;
			
			// The whole Vector3 is eased, so y and z are also pulled toward the bound's values.
			if (transform.position.x < maxTopPos.x)
			{
				transform.position = Vector3.Lerp(transform.position, maxTopPos, 5.0f * Time.deltaTime);
			}
			else if(transform.position.x > startPos.x)
			{
				transform.position = Vector3.Lerp(transform.position, startPos, 5.0f * Time.deltaTime);
			}		
			else
			{
				Vector3 tmpPos = transform.position;
				tmpPos.x += moveX;
				transform.position = tmpPos;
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
		// Removing with a fresh delegate works because delegates compare equal by target and
		// method.
		Messenger<TouchInfo>.RemoveListener("ClickOnEmptyArea", new Callback<TouchInfo>(OnClicked));
		Messenger<Vector2>.RemoveListener("MovedOnEmptyArea", new Callback<Vector2>(OnMoved));
		Messenger<TouchInfo>.RemoveListener("ClickedOnEmptyArea", new Callback<TouchInfo>(OnEnded));
	}
	
	public void OnClicked(TouchInfo touch)
	{
		deltaPos = Vector2.zero;
		lastXPos = touch.touchPos.x;
	}
	
	public void OnMoved(Vector2 pos)
	{
		deltaPos = pos;
		offsetXPos = pos.x + lastXPos;	
	}

	public void OnEnded(TouchInfo touch)
	{
		deltaPos = Vector2.zero;
	}

	public void CalculateMaxPosition()
	{
		if(transform.childCount > 0)
		{
				bCanUpdate = true;
				startPos = transform.position;
				maxTopPos = transform.GetChild(transform.childCount - 1).position;
				// E.g. with the last child at x 20 and 10 children: 20 − 20/10·4.5 = 11, negated
				// to −11 as the left bound.
				maxTopPos.x = Mathf.Abs(maxTopPos.x) - Mathf.Abs(maxTopPos.x) / transform.childCount * 4.5f;
				maxTopPos.x = -1 * maxTopPos.x;
		}
	}
}
