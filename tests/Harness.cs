using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A fresh engine, signed out, scenes built by the start's own builder, prefs in memory, the stand-in server on this machine.</summary>
	public static class Harness
	{
		static StandInServer server;

		public static void Fresh()
		{
			EngineHost.Reset();
			Messenger<bool>.Cleanup();
			PlayerPrefs.FilePath = null;
			NorlaNo.PlayRivals.LogoutFacebook();
			FacebookNative.TestUserID = "100001";
			BillingNative.PayNextPurchase = false;
			Scenes.Register();
			if (server == null)
				server = StandInServer.Start();
			EngineHost.HostMap = "127.0.0.1:" + server.Port;
		}

		/// <summary>A fresh engine with the named scene loaded and its first frame run.</summary>
		public static void Scene(string name)
		{
			Fresh();
			EngineHost.LoadScene(name);
			EngineHost.Frame();
		}

		public static string TempFile()
		{
			return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		}
	}
}
