/*
 * Checks start-up: the profile values the splash scene sets on a fresh profile and its switch to
 * the menu after two seconds. It also checks that level stars and scores written to an initially
 * empty prefs file come back after an engine reset and reload.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void SplashClearsAFreshProfileThenLoadsTheMainMenuAfterTwoSeconds()
		{
			Harness.Scene("Splash");
			Assert.NotEqual(string.Empty, PlayerProfile.LifeStartTime);
			Assert.Equal(PlayerProfile.MaxLifes, PlayerProfile.Lifes);
			Assert.Equal(0, PlayerProfile.CurLevel);

			EngineHost.Run(1.9f);
			Assert.Equal("Splash", Application.loadedLevelName);
			// Running 1.9 seconds and then 0.2 seconds puts the two-second switch between the two
			// checks.
			EngineHost.Run(0.2f);
			Assert.Equal("Menu_Main", Application.loadedLevelName);
		}

		[Fact]
		public void LevelStarsAndBestScoreAreReadBackFromThePrefsFileThatStartedEmpty()
		{
			Harness.Fresh();
			string file = Harness.TempFile();
			File.WriteAllText(file, string.Empty);
			PlayerPrefs.FilePath = file;
			PlayerProfile.SetLevelStars(3, 2);
			PlayerProfile.SetLevelScores(3, 1234);

			// The reset drops the in-memory prefs, so stars read 0 until the file is loaded again.
			EngineHost.Reset();
			Assert.Equal(0, PlayerProfile.GetLevelStars(3));
			PlayerPrefs.FilePath = file;
			PlayerPrefs.Load();
			Assert.Equal(2, PlayerProfile.GetLevelStars(3));
			Assert.Equal(1234, PlayerProfile.GetLevelScores(3));
			Assert.Equal(0, PlayerProfile.GetLevelStars(4));
		}
	}
}
