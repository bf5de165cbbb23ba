// Stand-in for the native push (GCM) plug-in: logs what it is asked.
using UnityEngine;

public static class PushNative
{
	public static void Register(string senderID)
	{
		Debug.Log("PushNative: register device with sender " + senderID);
	}

	public static void Unregister()
	{
		Debug.Log("PushNative: unregister device");
	}
}
