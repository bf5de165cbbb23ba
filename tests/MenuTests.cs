/*
 * Drives the Menu_Main scene with taps, drags, key presses and timed engine steps, then checks the
 * current menu, the visible texts, object transforms, saved profile values, opened URLs and log
 * lines. The Menu helper starts each test from Harness.Fresh, clears the session caches and sets
 * default profile values, then lets a test's own step override them before the scene loads. The
 * constructor routes the engine log into this instance's list. Dispose fails any test whose log
 * picked up an "Exception" line. The log hook and the profile are static, which is why the
 * assembly turns test parallelization off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NorlaNo;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The menu scene as the start composes it: main menu, options, credits, tutorials, more games, quit, level selection, loading, daily rewards.</summary>
	public class MenuTests : IDisposable
	{
		/// <summary>
		/// Both the hook and every read take a lock on this list.
		/// </summary>
		readonly List<string> log = new List<string>();

		public MenuTests()
		{
			// The hook is a single static slot, so each test instance owns it from construction
			// until Dispose.
			EngineHost.LogHook = line => { lock (log) log.Add(line); };
		}

		/// <summary>No job may leave an exception in the log.</summary>
		public void Dispose()
		{
			// Unhooked before the assertion, so the hook is gone even when the assertion throws.
			EngineHost.LogHook = null;
			// This is a plain substring match: any logged line containing the word fails the test,
			// not only thrown exceptions.
			Assert.DoesNotContain(log, l => l.Contains("Exception"));
		}

		#region Helpers
		/// <summary>Fresh engine, signed out, no reward due unless the profile step says so; then the menu scene with its intro done.</summary>
		static void Menu(Action profile = null)
		{
			// Fresh has already reset the engine and pointed it at the local server. The lines
			// below reset static session data and profile fields that the menu reads at load.
			Harness.Fresh();
			PlayRivals.LogoutFacebook();
			PR_Facebook.prGamer = null;
			PR_Facebook.profilePicture = null;
			CP_Utility.FriendsScoresArrayList = null;
			GlobalVariables.bAdUnionOn = false;
			GlobalVariables.lastMenu = EMenu.MainMenu;
			// Day 1 claimed with a start time of now is a case the daily-reward table below shows
			// as "no reward due", so by default the reward box stays hidden.
			PlayerProfile.CurDay = 1;
			PlayerProfile.LifeStartTime = DateTime.UtcNow.ToString();
			// Runs after the defaults so that it can override them, and before the scene load so
			// that the scene reads the overridden values.
			if (profile != null)
				profile();
			// One frame starts the scene; the extra second lets the intro tweens finish before the
			// test taps anything.
			EngineHost.LoadScene("Menu_Main");
			EngineHost.Frame();
			EngineHost.Run(1f);
		}

		/// <summary>
		/// Taps by object name, then advances engine time so the resulting transition settles
		/// before the next check.
		/// </summary>
		static void Tap(string name, float seconds = 1f)
		{
			Program.TapObject(name);
			EngineHost.Run(seconds);
		}

		/// <summary>
		/// Taps a screen point rather than an object, so the tap lands on whatever collider is
		/// there. This is how a test can show that a shrunk or covered button no longer reacts.
		/// </summary>
		static void TapAt(Vector3 world, float seconds = 1f)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(world);
			EngineHost.Tap(new Vector2(p.x, p.y));
			EngineHost.Run(seconds);
		}

		static EMenu Current
		{
			get { return MenuSystem.instance.currentMenu; }
		}

		/// <summary>The visible texts of the screen, as the start's `screen` lists them.</summary>
		static List<string> Texts()
		{
			// Keeps only the lines that start with "text " and takes everything after the first
			// "): ", minus a trailing carriage return. For example, a line ending in "): Play"
			// yields "Play".
			return Program.Describe().Split('\n').Where(l => l.StartsWith("text ")).Select(l => l.Substring(l.IndexOf("): ") + 3).TrimEnd('\r')).ToList();
		}

		static T Find<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
		}

		static T[] FindAll<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		bool Logged(string text)
		{
			lock (log) return log.Any(l => l.Contains(text));
		}

		/// <summary>Plays into the level selection and opens the first group.</summary>
		static void OpenFirstGroup()
		{
			// Play gets 1.5 s for its transition; the menu is asserted before the group tap, so a
			// failure points at the right step.
			Tap("Play", 1.5f);
			Assert.Equal(EMenu.LevelSelectionMenu, Current);
			Tap("btnGumballTower1", 1.5f);
		}
		#endregion

		#region Main menu and its boxes
		[Fact]
		public void MainMenuShowsTheLogoCaptionedButtonsAndThePlayerInfoWithTheRefillCountdown()
		{
			Menu(() => { PlayerProfile.Lifes = 3; PlayerProfile.Coins = 120; });

			Assert.Equal(EMenu.MainMenu, Current);
			List<string> texts = Texts();
			foreach (string caption in new[] { "Play", "Credits", "More Games", "Rate Us", "Invite", "Share", "Log in" })
				Assert.Contains(caption, texts);
			Vector3 logo = GameObject.Find("GameLogo(Clone)").transform.position;
			// The logo's screen height is compared as 0.25, to two decimal places.
			Assert.Equal(0.25f, Utility.WorldToScreenPoint(logo).y, 2);

			PlayerInfoBox info = PlayerInfoBox.instance;
			Assert.Equal("3", info.txtLife.text);
			Assert.Equal("120", info.txtCoins.text);
			// LifeStartTime was set to now by Menu and about a second has run since. The
			// five-minute refill countdown therefore reads somewhere in 4:50 to 4:59.
			Assert.Matches(@"^4:5\d$", info.txtTimeLeft.text);
		}

		[Fact]
		public void SettingsOpensAndClosesTheOptionsAndMusicTogglesTheSavedMute()
		{
			Menu();
			OptionsBox options = OptionsBox.instance;
			// A little off the button's centre, where a shrunk button no longer reaches.
			Vector3 music = options.spawnPoints[3].position + new Vector3(20, 20, 0);
			TapAt(music);
			// The options are still closed here, so the tap hits nothing that toggles mute.
			Assert.False(PlayerProfile.MuteSound);

			Tap("btnCorner(Clone)", 1.5f);
			// A scale of 1 on Back_Corner means the options have opened.
			Assert.Equal(1f, options.Back_Corner.transform.localScale.x, 2);
			TapAt(music);
			Assert.True(PlayerProfile.MuteSound);
			TapAt(music);
			Assert.False(PlayerProfile.MuteSound);
			TapAt(music);
			// After three toggles the value is muted again, and it has been saved as 1 in
			// PlayerPrefs.
			Assert.Equal(1, PlayerPrefs.GetInt("MuteSound"));

			Tap("btnCorner(Clone)", 1.5f);
			Assert.Equal(0f, options.Back_Corner.transform.localScale.x, 2);
			// With the options closed again the tap has no effect, so MuteSound keeps the true it
			// had; a fourth toggle would have made it false.
			TapAt(music);
			Assert.True(PlayerProfile.MuteSound);
		}

		[Fact]
		public void CreditsOpenAndBackReturnsToTheMainMenu()
		{
			Menu();
			Tap("Credits");
			Assert.Equal(EMenu.CreditsMenu, Current);
			// While the credits are open the main menu's Play caption is gone.
			Assert.DoesNotContain("Play", Texts());
			Assert.NotNull(GameObject.Find("CreditsBox(Clone)"));

			Tap("btnBack(Clone)");
			Assert.Equal(EMenu.MainMenu, Current);
			Assert.Null(GameObject.Find("CreditsBox(Clone)"));
			Assert.Contains("Play", Texts());
		}

		[Fact]
		public void HelpInTheOptionsOpensTheTutorialsWhosePagesTurnAndEscapeGoesBack()
		{
			Menu();
			Tap("btnCorner(Clone)", 1.5f);
			// spawnPoints[0] is the help button's spot inside the opened options.
			TapAt(OptionsBox.instance.spawnPoints[0].position, 1.5f);
			Assert.Equal(EMenu.TutorialsMenu, Current);

			TutorialsBox box = Find<TutorialsBox>();
			float first = box.StartPoint.position.x;
			Tap("btnNext");
			// Each page is 1200 units to the left of the previous one. The third Next leaves the
			// position at 2400, so there are three pages.
			Assert.Equal(first - 1200, box.StartPoint.position.x, 0);
			Tap("btnNext");
			Tap("btnNext");		// the last page is as far as it goes
			Assert.Equal(first - 2400, box.StartPoint.position.x, 0);
			Tap("btnBack");
			Assert.Equal(first - 1200, box.StartPoint.position.x, 0);

			EngineHost.Key(KeyCode.Escape);
			EngineHost.Run(1f);
			Assert.Equal(EMenu.MainMenu, Current);
			Assert.Null(Find<TutorialsBox>());
		}

		[Fact]
		public void RateUsOpensTheStoreAndMoreGamesListsTheCampaignCountingShowsAndClicks()
		{
			Menu();
			Tap("Rate Us", 0.1f);
			// The tap runs only 0.1 s; the store link is recorded immediately.
			Assert.Contains(Config_Links.GetStoreLink(), EngineHost.OpenedURLs);

			Tap("More Games", 2f);
			List<string> texts = Texts();
			Assert.Contains("Jelly Jump", texts);
			Assert.Contains("Word Hunt", texts);
			Assert.DoesNotContain("Loading...", texts);
			Match shown;
			// The counters are read from the last logged line that carries them. The values are
			// taken as they are because the server keeps counts between tests.
			lock (log) shown = Regex.Match(log.Last(l => l.Contains("showed_count")), "\"showed_count\":(\\d+),\"clicked_count\":(\\d+)");
			Assert.True(shown.Success);

			EngineHost.OpenedURLs.Clear();
			Tap("Install");
			Assert.Single(EngineHost.OpenedURLs);
			Assert.StartsWith("market://", EngineHost.OpenedURLs[0]);
			// Install must add exactly one click and leave the show count unchanged. For example,
			// a logged 4 and 2 must be followed by "showed_count":4,"clicked_count":3.
			Assert.True(Logged(string.Format("\"showed_count\":{0},\"clicked_count\":{1}", shown.Groups[1].Value, int.Parse(shown.Groups[2].Value) + 1)));

			Tap("Close");
			Assert.Null(Find<MoreGamesBox>());
		}

		[Fact]
		public void MoreGamesShowsItsOwnErrorWhenTheListFails()
		{
			Menu();
			// Redirected after the menu has loaded, so only the More Games request hits the closed
			// port. Dispose also requires this failure to log no exception.
			EngineHost.HostMap = "127.0.0.1:1";
			Tap("More Games", 2f);
			Assert.Equal("Error!", Find<MoreGamesBox>().txtLoading.text);
			Assert.Empty(FindAll<MoreGameItem>());
		}

		[Fact]
		public void EscapeAsksToQuitCancelKeepsTheGameAndOkQuits()
		{
			Menu();
			EngineHost.Key(KeyCode.Escape);
			EngineHost.Run(0.5f);
			Assert.Contains("Are you sure you want to quit the application?", Texts());
			Tap("Cancel");
			Assert.Null(Find<MessageBoxConfirmation>());
			Assert.False(EngineHost.QuitRequested);

			EngineHost.Key(KeyCode.Escape);
			EngineHost.Run(0.5f);
			// OK is checked after 0.1 s; the quit request is set without waiting for any tween.
			Tap("OK", 0.1f);
			Assert.True(EngineHost.QuitRequested);
		}
		#endregion

		#region Level selection and loading
		[Fact]
		public void PlayThenAStageSpendsOneLifeAndTheLoadingMenuLoadsTheGameAfterFourSeconds()
		{
			// Two stars on level 0 light the first two full stars and leave the third empty star
			// showing.
			Menu(() => PlayerProfile.SetLevelStars(0, 2));
			OpenFirstGroup();

			StageButton[] stages = FindAll<StageButton>();
			Assert.Equal(5, stages.Length);
			List<string> texts = Texts();
			foreach (string number in new[] { "1", "2", "3", "4", "5" })
				Assert.Contains(number, texts);
			// Picks the stage whose label is "1" by reading the text inside its button, since
			// FindAll returns stages in no guaranteed order.
			StageButton first = stages.Single(s => s.GetComponent<QuadButton>().GetComponentInChildren<tk2dTextMesh>().text == "1");
			Assert.Equal(new[] { true, true, false }, first.StarsFull.Select(s => s.renderer.enabled));
			Assert.Equal(new[] { false, false, true }, first.StarsEmpty.Select(s => s.renderer.enabled));

			Tap("1");
			// Five lives drop to four, and the stage labelled 1 sets the zero-based curLevel 0.
			Assert.Equal(4, PlayerProfile.Lifes);
			Assert.Equal(0, GlobalVariables.curLevel);
			Assert.Equal(EMenu.LoadingMenu, Current);
			Assert.NotNull(Find<LoadingBox>());
			// Counting the 1 s of the tap, the scene is still Menu_Main at 3.9 s and is Game by
			// 4.5 s.
			EngineHost.Run(2.9f);
			Assert.Equal("Menu_Main", Application.loadedLevelName);
			EngineHost.Run(0.6f);
			Assert.Equal("Game", Application.loadedLevelName);
		}

		[Fact]
		public void ReplayingAPassedLevelCostsNoLifeEvenWithNoneLeft()
		{
			// CurLevel 3 puts stage 2 (level index 1) among the passed levels. Replaying it needs
			// no life, so zero lives do not block it.
			Menu(() => { PlayerProfile.CurLevel = 3; PlayerProfile.Lifes = 0; });
			OpenFirstGroup();
			Tap("2");
			Assert.Equal(EMenu.LoadingMenu, Current);
			Assert.Equal(0, PlayerProfile.Lifes);
		}

		[Fact]
		public void ALockedGroupStaysShutAndALockedStageIgnoresTaps()
		{
			Menu();
			Tap("Play", 1.5f);
			Tap("btnGumballTower2", 1.5f);
			Assert.Empty(FindAll<StageButton>());
			// The zoom point keeps scale 1 because the locked group never zooms in.
			Assert.Equal(1f, GameObject.Find("ZoomStartPoint").transform.localScale.x, 2);

			Tap("btnGumballTower1", 1.5f);
			Tap("2");
			Assert.Equal(EMenu.LevelSelectionMenu, Current);
			// The tap on locked stage 2 changes neither the menu nor the lives.
			Assert.Equal(5, PlayerProfile.Lifes);
		}

		[Fact]
		public void WithNoLivesAStageShowsAMessageBoxWhoseCancelAsksFriendsAndOkOpensTheStore()
		{
			Menu(() => PlayerProfile.Lifes = 0);
			OpenFirstGroup();
			Tap("1");
			Assert.Equal(EMenu.LevelSelectionMenu, Current);
			Assert.Contains(Localisation.instance.GetText("ID_Message_LifeRunOut"), Texts());

			// Signed out, asking friends signs in first.
			Tap("Cancel");
			// Cancel from the out-of-lives box signs the player in and closes the box.
			Assert.True(PlayRivals.IsSessionValid());
			Assert.Null(Find<MessageBox>());

			Tap("1");
			Tap("OK", 1.5f);
			Assert.Equal(EMenu.StoreMenu, Current);
			// Opening the store from the box grants no life.
			Assert.Equal(0, PlayerProfile.Lifes);
		}

		[Fact]
		public void TheStripDragsSpringsBackInsideItsBoundsAndBackReturnsToTheMainMenu()
		{
			Menu();
			Tap("Play", 1.5f);
			Transform strip = LevelSelectionBox.instance.transform;
			Assert.Equal(0f, strip.position.x, 0);

			// The drag coordinates are fractions of the screen. A leftward drag of a tenth of its
			// width moves the strip somewhere between -500 and -3500.
			Program.Command("drag 0.8 0.5 0.7 0.5");
			EngineHost.Run(1f);
			float dragged = strip.position.x;
			Assert.InRange(dragged, -3500f, -500f);

			// A long rightward drag pushes past the strip's left bound. After 2 s it has sprung
			// back to within 1 unit of 0, and its height stays at -1920.
			Program.Command("drag 0.2 0.5 0.8 0.5");
			EngineHost.Run(2f);
			Assert.InRange(strip.position.x, -1f, 1f);
			Assert.Equal(-1920f, strip.position.y, 0);

			Tap("btnBack(Clone)");
			Assert.Equal(EMenu.MainMenu, Current);
			Assert.Null(LevelSelectionBox.instance);
		}
		#endregion

		#region Rules
		[Fact]
		public void TheDailyRewardShowsWhenDueAndClaimsItsCoins()
		{
			// Day 0 claimed with a start of now makes the first reward due.
			Menu(() => PlayerProfile.CurDay = 0);
			DailyRewardsBox box = DailyRewardsBox.instance;
			Assert.Equal("Day 1", box.Txt_Day.text);
			Assert.Equal("300 Coins", box.Txt_Coins.text);
			Assert.Equal(0.5f, Utility.WorldToScreenPoint(box.transform.position).y, 2);
			Tap("Claim");
			// The coins become 300 and the info box updates at once. CurDay moves to 1.
			Assert.Equal(300, PlayerProfile.Coins);
			Assert.Equal("300", PlayerInfoBox.instance.txtCoins.text);
			Assert.Equal(1, PlayerProfile.CurDay);

			// The box has slid off screen: its button can no longer be tapped.
			Tap("Claim");
			Assert.Equal(300, PlayerProfile.Coins);
		}

		[Fact]
		public void TheDailyRewardCountsWholeDaysFromTheStartTimeUpToTheFifthDay()
		{
			// (days claimed, days since the start time) → the day shown, or none
			var cases = new[] { new { day = 1, since = 0, shown = "" }, new { day = 1, since = 1, shown = "Day 2" },
				new { day = 3, since = 2, shown = "" }, new { day = 3, since = 4, shown = "Day 4" }, new { day = 5, since = 9, shown = "" } };
			foreach (var c in cases)
			{
				// The extra minute keeps each start time clear of a whole-day boundary. For
				// example, 3 days claimed and 4 days since shows Day 4, while 2 days since shows
				// nothing, and at 5 days claimed nothing shows even after 9 days.
				Menu(() => { PlayerProfile.CurDay = c.day; PlayerProfile.LifeStartTime = DateTime.UtcNow.AddDays(-c.since).AddMinutes(-1).ToString(); });
				DailyRewardsBox box = DailyRewardsBox.instance;
				Assert.Equal(c.shown, box.Txt_Day.text);
				// CurDay advances as soon as the reward is shown, before any claim.
				Assert.Equal(c.shown == "" ? c.day : c.day + 1, PlayerProfile.CurDay);
				// A due reward sits at screen height 0.5, and a hidden box rests at -0.6.
				Assert.Equal(c.shown == "" ? -0.6f : 0.5f, Utility.WorldToScreenPoint(box.transform.position).y, 2);
			}
		}

		[Fact]
		public void LivesRefillOneEveryFiveMinutesOfflineAndWhileTheCountdownRuns()
		{
			// Eleven minutes offline holds two whole five-minute periods, so 1 life becomes 3 at
			// load.
			Menu(() => { PlayerProfile.Lifes = 1; PlayerProfile.LifeStartTime = DateTime.UtcNow.AddMinutes(-11).ToString(); });
			Assert.Equal(3, PlayerProfile.Lifes);
			Assert.Equal("3", PlayerInfoBox.instance.txtLife.text);

			// A start 290 s back leaves about 10 s until the next refill, so 11 more seconds take
			// 4 lives to the full 5 and the label switches to the ID_Full text.
			Menu(() => { PlayerProfile.Lifes = 4; PlayerProfile.LifeStartTime = DateTime.UtcNow.AddSeconds(-290).ToString(); });
			Assert.Equal(4, PlayerProfile.Lifes);
			EngineHost.Run(11f);
			Assert.Equal(5, PlayerProfile.Lifes);
			Assert.Equal("5", PlayerInfoBox.instance.txtLife.text);
			Assert.Equal(Localisation.instance.GetText("ID_Full"), PlayerInfoBox.instance.txtTimeLeft.text);
		}

		[Fact]
		public void QuadObjectsReportTheirIntroAndOutroWhenTheTweenEndsNeverDuringTheCallNorOnDestroy()
		{
			// No scene is loaded, and Fresh has cleared earlier Messenger<bool> listeners, so the
			// counters see only these two objects.
			Harness.Fresh();
			int initialised = 0, destroyed = 0;
			Messenger<bool>.AddListener("ButtonInitialised", v => initialised++);
			Messenger<bool>.AddListener("ButtonDestroyed", v => destroyed++);

			// A box slides in and back; a button grows in place and shrinks back.
			QuadBase box = new GameObject("Box").AddComponent<QuadBase>();
			box.Initialise(null, TransitionType.Movement, new Vector3(540, -2880, -11), new Vector3(540, -960, -11), "", iTween.EaseType.easeOutQuart, 0.5f, 0);
			QuadButton button = new GameObject("Button").AddComponent<QuadButton>();
			button.Initialise(null, TransitionType.Scale, Vector3.zero, 0f, 0.8f, "", iTween.EaseType.spring, 0.5f, 0.3f);
			// Initialise itself reports nothing; a report comes only when a tween ends.
			Assert.Equal(0, initialised);
			EngineHost.Run(0.6f);
			// The button's tween ends later than the box's, so at 0.6 s only one object has
			// reported and by 0.9 s both have.
			Assert.Equal(1, initialised);
			EngineHost.Run(0.3f);
			Assert.Equal(2, initialised);
			Assert.Equal(-960f, box.transform.position.y, 0);
			Assert.Equal(0.8f, button.transform.localScale.x, 2);

			// Changed before Destroy so that the box's outro tween uses the new ease.
			box.EaseType = iTween.EaseType.easeInQuart;
			box.Destroy();
			button.Destroy();
			// Destroy starts the reverse tweens; each object reports once they end, back at -2880
			// and scale 0.
			Assert.Equal(0, destroyed);
			EngineHost.Run(0.6f);
			Assert.Equal(2, destroyed);
			Assert.Equal(-2880f, box.transform.position.y, 0);
			Assert.Equal(0f, button.transform.localScale.x, 2);

			UnityEngine.Object.Destroy(box.gameObject);
			UnityEngine.Object.Destroy(button.gameObject);
			EngineHost.Frame();
			// Destroying the game objects afterwards adds no further report.
			Assert.Equal(2, destroyed);
		}

		[Fact]
		public void TheNearestColliderTakesTheTapSoTheBusyLayerBlocksTheMenu()
		{
			Menu();
			GameObject hit = null;
			// Records which object received each tap.
			Messenger<TouchInfo>.AddListener("ClickedOnObject", t => hit = t.objGame);

			BusyIndicatorBox.instance.Show();
			Tap("Credits");
			Assert.Equal(EMenu.MainMenu, Current);
			// While the busy layer is shown, its top layer is nearer than the Credits button and
			// takes the tap, so the menu does not change.
			Assert.Same(BusyIndicatorBox.instance.TopLayer.gameObject, hit);

			BusyIndicatorBox.instance.Hide();
			Tap("Credits");
			Assert.Equal(EMenu.CreditsMenu, Current);
		}
		#endregion
	}
}
