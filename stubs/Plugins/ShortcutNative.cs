// Stand-in for the native home-screen shortcut plug-in: logs what it is asked.
using UnityEngine;

public static class ShortcutNative
{
	public static void CreateShortcut(string appName)
	{
		Debug.Log("ShortcutNative: create shortcut " + appName);
	}
}
