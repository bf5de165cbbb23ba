// Stand-in for UnityEngine.Application, Screen and RuntimePlatform (an Android device build).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		PS3 = 9,
		XBOX360 = 10,
		Android = 11,
		LinuxPlayer = 13,
		WP8Player = 20
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			// Always Android, and Screen always 1080 by 1920, unlike Unity, which reports the real
			// platform and screen.
			get { return RuntimePlatform.Android; }
		}

		public static int loadedLevel
		{
			get { return EngineHost.SceneList == null ? 0 : Math.Max(0, Array.IndexOf(EngineHost.SceneList, EngineHost.s_LoadedLevelName)); }
		}

		public static string loadedLevelName
		{
			get { return EngineHost.s_LoadedLevelName; }
		}

		public static void LoadLevel(string name)
		{
			EngineHost.s_PendingScene = name;
		}

		public static void LoadLevel(int index)
		{
			if (EngineHost.SceneList == null || index < 0 || index >= EngineHost.SceneList.Length)
			{
				Debug.LogError("Application.LoadLevel: level index " + index + " is not in the scene list");
				return;
			}
			EngineHost.s_PendingScene = EngineHost.SceneList[index];
		}

		public static void OpenURL(string url)
		{
			// No browser opens; the URL is only logged and kept.
			Debug.Log("OpenURL: " + url);
			EngineHost.OpenedURLs.Add(url);
		}

		public static void Quit()
		{
			if (EngineHost.QuitRequested)
				return;
			EngineHost.QuitRequested = true;
			EngineHost.SendToAll("OnApplicationQuit");
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1080; }
		}

		public static int height
		{
			get { return 1920; }
		}

		public static bool showCursor { get; set; } = true;
	}
}
