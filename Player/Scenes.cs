using System.Reflection;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The scene builder: composes each scene the code loads from the project's own classes and views.
	/// Each scene is a static method named as the scene (see the Scenes.*.cs files).
	/// </summary>
	public static partial class Scenes
	{
		public static readonly string[] Names =
		{
			"Splash", "Menu_Main", "Game", "PR_Menu_Main", "PR_Menu_APITests", "PR_Menu_FacebookDialogs",
			"PR_Menu_FacebookWorkFlow", "PR_Menu_InAppPurchases", "PR_Menu_PushNotification",
			"PR_Menu_Utilities", "TestPelteRia", "AdunionEntry"
		};

		public static void Register()
		{
			EngineHost.SceneList = Names;
			EngineHost.SceneBuilder = Build;
		}

		public static void Build(string name)
		{
			MethodInfo method = typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			if (method == null)
			{
				Debug.LogWarning("No scene named " + name);
				return;
			}
			method.Invoke(null, null);
		}

		/// <summary>The scene's camera: world x 0..1080, y 0..-1920.</summary>
		public static Camera CreateCamera()
		{
			GameObject cam = new GameObject("2D Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(540, -960, -10);
			return cam.AddComponent<Camera>();
		}

		/// <summary>A new object carrying one component.</summary>
		public static T Create<T>(string name) where T : Component
		{
			return new GameObject(name).AddComponent<T>();
		}

		/// <summary>An instance of a view under Assets/Resources.</summary>
		public static GameObject Spawn(string path, string name = null)
		{
			GameObject obj = (GameObject)Object.Instantiate(Resources.Load(path));
			if (name != null)
				obj.name = name;
			return obj;
		}

		static void Splash()
		{
			CreateCamera();
			Create<SplashMenu>("SplashMenu");
		}
	}
}
