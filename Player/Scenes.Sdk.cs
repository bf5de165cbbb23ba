/*
 * Builds the SDK test scenes. Each method adds a camera and one object named after its scene,
 * carrying the global component of that name. Most first add the PlayRivals object from CreateSdk.
 * PR_Menu_Main and AdunionEntry get no SDK object, and TestPelteRia gets a PelteRia_Connector
 * instead.
 */
using UnityEngine;
using NorlaNo;

namespace Player
{
	/// <summary>
	/// The SDK test scenes: each screen with the SDK objects it finds.
	/// </summary>
	public static partial class Scenes
	{
		/// <summary>The PlayRivals SDK's object: its connector, utility and the receivers of the native plug-ins' results.</summary>
		static GameObject CreateSdk()
		{
			// Unlike CP_Utility.StartPlayRivals, this adds no CP_Utility and does not call
			// DontDestroyOnLoad, so the object belongs to this scene only.
			GameObject sdk = new GameObject("PlayRivals");
			sdk.AddComponent<PR_Connector>();
			sdk.AddComponent<PR_Utility>();
			sdk.AddComponent<PR_PluginsManager>();
			sdk.AddComponent<PR_StoreKitManager>();
			return sdk;
		}

		static void PR_Menu_Main()
		{
			CreateCamera();
			// global:: is needed because inside Scenes the bare name would refer to this method,
			// not to the component type.
			Create<global::PR_Menu_Main>("PR_Menu_Main");
		}

		static void PR_Menu_APITests()
		{
			CreateCamera();
			CreateSdk();
			Create<global::PR_Menu_APITests>("PR_Menu_APITests");
		}

		static void PR_Menu_FacebookDialogs()
		{
			CreateCamera();
			CreateSdk();
			Create<global::PR_Menu_FacebookDialogs>("PR_Menu_FacebookDialogs");
		}

		static void PR_Menu_FacebookWorkFlow()
		{
			CreateCamera();
			CreateSdk();
			Create<global::PR_Menu_FacebookWorkFlow>("PR_Menu_FacebookWorkFlow");
		}

		static void PR_Menu_InAppPurchases()
		{
			CreateCamera();
			CreateSdk();
			Create<global::PR_Menu_InAppPurchases>("PR_Menu_InAppPurchases");
		}

		static void PR_Menu_PushNotification()
		{
			CreateCamera();
			CreateSdk();
			Create<global::PR_Menu_PushNotification>("PR_Menu_PushNotification");
		}

		static void PR_Menu_Utilities()
		{
			CreateCamera();
			CreateSdk();
			Create<global::PR_Menu_Utilities>("PR_Menu_Utilities");
		}

		static void TestPelteRia()
		{
			CreateCamera();
			Create<PelteRia_Connector>("PelteRia_Connector");
			Create<global::TestPelteRia>("TestPelteRia");
		}

		static void AdunionEntry()
		{
			CreateCamera();
			Create<global::AdunionEntry>("AdunionEntry");
		}
	}
}
