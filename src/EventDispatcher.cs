using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the Quad UI elements that report taps. Each event is a method name, sent by name to the
/// listener object, or up this object's own hierarchy while no listener is set.
/// </summary>
public class EventDispatcher : MonoBehaviour
{
	#region Private Member Variables
	private GameObject listenerObject;
	private List<string> eventNames;
	#endregion

	#region Public Functions
	/// <summary>
	/// The listener is read when an event fires, so it may be set before or after AddEventListener.
	/// </summary>
	public void SetListenerObject(GameObject listener)
	{
		listenerObject = listener;
	}

	public void AddEventListener(string methodName)
	{
		// Made on first use: this can run before Awake, and copies of a prefab must not share a list.
		if (eventNames == null)
			eventNames = new List<string>();

		eventNames.Add(methodName);
	}
	#endregion

	#region Protected Functions
	protected void DispatchEvents()
	{
		if (eventNames == null)
			return;

		for (int i = 0; i < eventNames.Count; i++)
		{
			if (listenerObject != null)
				listenerObject.SendMessage(eventNames[i], SendMessageOptions.DontRequireReceiver);
			else
				gameObject.SendMessageUpwards(eventNames[i], SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion
}
