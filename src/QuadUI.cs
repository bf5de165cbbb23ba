using UnityEngine;

/// <summary>
/// The Quad UI input manager, one per scene. Each frame it reads the mouse (a touch on the device)
/// and raycasts from the main camera; the nearest collider takes the touch. A press released on
/// the same QuadButton fires that button's events; released on the same other object, it raises
/// "ClickedOnObject". A press on no collider raises "ClickOnEmptyArea", then "MovedOnEmptyArea"
/// with the pixel delta every frame it is held, and "ClickedOnEmptyArea" on release.
/// </summary>
[AddComponentMenu("Quad UI/Quad UI (Main)")]
public class QuadUI : MonoBehaviour
{
	#region Private Member Variables
	private GameObject pressedObject;
	private GameObject overButton;
	private bool bOnEmptyArea;
	private Vector2 lastPos;
	#endregion

	#region Unity Calls
	void Update()
	{
		Vector2 touchPos = Input.mousePosition;

		if (Input.GetMouseButtonDown(0))
		{
			Messenger<int>.Invoke("ClickedOnScreen", 0);

			pressedObject = ObjectAt(touchPos);
			bOnEmptyArea = (pressedObject == null);
			lastPos = touchPos;

			if (bOnEmptyArea)
				Messenger<TouchInfo>.Invoke("ClickOnEmptyArea", CreateTouchInfo(null, touchPos));

			RollOver(pressedObject);
		}
		else if (Input.GetMouseButton(0))
		{
			// Sent every held frame, zero included, so a finger that stops also stops the scrolling.
			if (bOnEmptyArea)
				Messenger<Vector2>.Invoke("MovedOnEmptyArea", touchPos - lastPos);
			lastPos = touchPos;

			RollOver(ObjectAt(touchPos));
		}

		if (Input.GetMouseButtonUp(0))
		{
			GameObject releasedObject = ObjectAt(touchPos);
			RollOver(null);

			if (bOnEmptyArea)
			{
				bOnEmptyArea = false;
				Messenger<TouchInfo>.Invoke("ClickedOnEmptyArea", CreateTouchInfo(null, touchPos));
			}
			else if (pressedObject != null && releasedObject == pressedObject)
			{
				QuadButton button = pressedObject.GetComponent<QuadButton>();
				if (button != null)
					button.TouchReleased();
				else
					Messenger<TouchInfo>.Invoke("ClickedOnObject", CreateTouchInfo(pressedObject, touchPos));
			}
			pressedObject = null;
		}
	}
	#endregion

	#region Private Functions
	GameObject ObjectAt(Vector2 screenPos)
	{
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit))
			return hit.collider.gameObject;

		return null;
	}

	/// <summary>
	/// Reports a button when the touch comes over it and when it leaves it.
	/// </summary>
	void RollOver(GameObject obj)
	{
		GameObject button = (obj != null && obj.GetComponent<QuadButton>() != null) ? obj : null;
		if (button == overButton)
			return;

		if (overButton != null)
			Messenger<GameObject>.Invoke("ElementRollOut", overButton);
		overButton = button;
		if (overButton != null)
			Messenger<GameObject>.Invoke("ElementRollOver", overButton);
	}

	TouchInfo CreateTouchInfo(GameObject obj, Vector2 touchPos)
	{
		TouchInfo info = new TouchInfo();
		info.objGame = obj;
		info.touchPos = touchPos;
		info.touchIndex = 0;
		return info;
	}
	#endregion
}
