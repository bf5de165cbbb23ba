// Stand-in for the Messenger plug-in (Messenger<T> over src's Callback<T>), with Invoke in place of Broadcast.
using System;
using System.Collections.Generic;

internal static class MessengerInternal
{
	// One table for every T: (argument type, event name) -> listeners.
	public static readonly Dictionary<KeyValuePair<Type, string>, Delegate> eventTable = new Dictionary<KeyValuePair<Type, string>, Delegate>();
}

public static class Messenger<T>
{
	static KeyValuePair<Type, string> Key(string eventType)
	{
		return new KeyValuePair<Type, string>(typeof(T), eventType);
	}

	public static void AddListener(string eventType, Callback<T> handler)
	{
		Delegate d;
		MessengerInternal.eventTable.TryGetValue(Key(eventType), out d);
		MessengerInternal.eventTable[Key(eventType)] = Delegate.Combine(d, handler);
	}

	/// <summary>
	/// Delegates compare by target and method, so a fresh delegate removes the listener added earlier.
	/// </summary>
	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		Delegate d;
		if (!MessengerInternal.eventTable.TryGetValue(Key(eventType), out d))
			return;

		d = Delegate.Remove(d, handler);
		if (d == null)
			MessengerInternal.eventTable.Remove(Key(eventType));
		else
			MessengerInternal.eventTable[Key(eventType)] = d;
	}

	/// <summary>
	/// Calls the listeners registered when the call starts; no listener is not an error.
	/// </summary>
	public static void Invoke(string eventType, T arg1)
	{
		Delegate d;
		if (MessengerInternal.eventTable.TryGetValue(Key(eventType), out d))
			((Callback<T>)d)(arg1);
	}

	/// <summary>
	/// Removes every listener of every event and argument type.
	/// </summary>
	public static void Cleanup()
	{
		MessengerInternal.eventTable.Clear();
	}
}
