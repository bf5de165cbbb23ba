/*
 * Drives the SDK sample scenes by clicking IMGUI buttons by caption and typing into text fields by
 * index, against the local server that Harness points HostMap at. It then checks
 * PR_Config.Results, the recorded GUI element texts and the log. A few tests call the parsing,
 * connector and score helpers directly. The constructor hooks the log and empties the shared
 * Results string. Unlike MenuTests, Dispose does not fail on logged exceptions, because some tests
 * here expect them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using NorlaNo;
using RaldeVio;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The PlayRivals / PelteRia SDK and its test screens, driven through their IMGUI buttons against the stand-in server.</summary>
	public class SdkTests : IDisposable
	{
		readonly List<string> log = new List<string>();

		public SdkTests()
		{
			EngineHost.LogHook = line => { lock (log) log.Add(line); };
			// Results is static and accumulates across clicks, so each test starts from empty.
			PR_Config.Results = string.Empty;
		}

		public void Dispose()
		{
			EngineHost.LogHook = null;
		}

		static void Click(string caption, float seconds = 0.2f)
		{
			// Clicks the button with this caption, then advances engine time so that server
			// replies arrive and the screen redraws.
			EngineHost.ClickButton(caption);
			EngineHost.Run(seconds);
		}

		static IEnumerable<string> Gui(string kind)
		{
			// Returns the recorded texts of one GUI kind in record order. Callers rely on that
			// order when they use ElementAt or Skip.
			return EngineHost.GUIRecords.Where(r => r.Kind == kind).Select(r => r.Text);
		}

		bool Logged(string text)
		{
			lock (log) return log.Any(l => l.Contains(text));
		}

		/// <summary>Signs out the static native session, then the next sign-in is this test account.</summary>
		static void SignOutAndPick(string facebookID)
		{
			// Harness.Fresh picks 100001. The new ID takes effect only at the next sign-in, which
			// is why the session is dropped first.
			PlayRivals.LogoutFacebook();
			FacebookNative.TestUserID = facebookID;
		}

		[Fact]
		public void ApiTestsScreenCreatesAndLoadsAGamerSetsAScoreAndReadsItsGlobalRank()
		{
			Harness.Scene("PR_Menu_APITests");
			EngineHost.TypeText(0, "10");
			Click("Create Gamer");
			// Emptied after Create so that only the Load reply is checked.
			PR_Config.Results = string.Empty;
			Click("Load Gamer");
			Assert.Contains("\"gamer_name\":\"Brett\"", PR_Config.Results);
			Assert.Contains("\"facebook_id\":\"655241\"", PR_Config.Results);

			// 2000000000 is below the Int32 maximum of 2147483647.
			EngineHost.TypeText(1, "2000000000");
			Click("Set Daily Score");
			Click("Clear", 0.05f);
			Click("Daily Global Rank");
			Assert.Contains("\"rank\":1,", PR_Config.Results);
			Assert.Contains(Gui("Label"), l => l.Contains("\"score_data\":2000000000") && l.Contains("\"rank\":1"));
		}

		[Fact]
		public void ApiTestsScreenShowsItsOwnFailureForAMissingGamerOrABadIndexAndKeepsRunning()
		{
			Harness.Scene("PR_Menu_APITests");
			Click("Daily Global Rank", 0.05f);
			// No gamer has been loaded yet, so asking for a rank logs a NullReferenceException.
			Assert.True(Logged("Exception: NullReferenceException"));

			log.Clear();
			EngineHost.TypeText(0, "");
			Click("Load Gamer", 0.05f);
			// An empty index fails to parse, while "11" parses but lies outside the gamer list,
			// whereas "10" loaded above.
			Assert.True(Logged("Exception: FormatException"));
			EngineHost.TypeText(0, "11");
			Click("Load Gamer", 0.05f);
			Assert.True(Logged("Exception: IndexOutOfRangeException"));

			// One more frame shows the screen still drawing its button and keeping the typed text.
			// None of the failed calls wrote to Results.
			EngineHost.Frame();
			Assert.Contains("Load Gamer", Gui("Button"));
			Assert.Contains("11", Gui("TextField"));
			Assert.Equal(string.Empty, PR_Config.Results);
		}

		[Fact]
		public void ALoadedChallengeIsDeletedAndAGameResetClearsTheGamers()
		{
			// Uses its own server so the reset below does not wipe gamers that other tests read
			// from the shared one.
			StandInServer own = StandInServer.Start();
			try
			{
				Harness.Scene("PR_Menu_APITests");
				// Set after Harness.Scene, because Fresh points HostMap back to the shared server.
				EngineHost.HostMap = "127.0.0.1:" + own.Port;
				PR_Challenge challenge = new PR_Challenge("weekly_challenge");
				// The reply is decoded into the challenge so that DeleteChallenge acts on the one
				// just started.
				challenge.StartChallenge(DateTime.Today, www => { challenge.SetData((Hashtable)MiniJSON.jsonDecode(www.text)); return 0; });
				EngineHost.Run(0.2f);
				challenge.DeleteChallenge();
				EngineHost.Run(0.2f);
				challenge.IsChallengeExist();
				EngineHost.Run(0.2f);
				Assert.Contains("{\"exist\":false}", PR_Config.Results);

				new PR_Game().ResetGameData();
				EngineHost.Run(0.2f);
				new PR_Gamer().Count();
				EngineHost.Run(0.2f);
				Assert.Contains("{\"count\":0}", PR_Config.Results);
			}
			finally
			{
				own.Stop();
			}
		}

		[Fact]
		public void FacebookDialogsScreenSendsARequestToAFriendWhoReadsItBackAndAcceptsIt()
		{
			Harness.Scene("PR_Menu_FacebookDialogs");
			SignOutAndPick("100002");
			Click("Get Gamer Info", 1f);
			// A fresh GUID keeps requests left on the shared server by earlier tests from
			// matching.
			string message = "Come and play " + Guid.NewGuid().ToString("N");
			EngineHost.TypeText(0, message);
			Click("Send App Requests to friends", 0.3f);

			SignOutAndPick("100001");
			Click("Get Gamer Info", 1f);
			Click("Get App Requests");
			Assert.Contains(message, Gui("TextArea").Skip(1));
			Assert.Contains("Candy Pop", Gui("Box"));

			// The Accept buttons are counted first, then all of them are clicked before one run of
			// engine time.
			int requests = Gui("Button").Count(b => b == "Accept");
			for (int i = 0; i < requests; i++)
				EngineHost.ClickButton("Accept");
			EngineHost.Run(0.2f);
			Click("Get App Requests");
			Assert.DoesNotContain(message, Gui("TextArea").Skip(1));
			Assert.DoesNotContain("Accept", Gui("Button"));
		}

		[Fact]
		public void FacebookDialogsScreenPostsAndSendsARequestToTheUserItNames()
		{
			Harness.Scene("PR_Menu_FacebookDialogs");
			Click("Get Gamer Info", 1f);
			string message = "Dialog " + Guid.NewGuid().ToString("N");
			EngineHost.TypeText(0, message);
			Click("Post Dialog Test", 0.3f);
			// The dialog is posted as the default user, 100000001, whose ID prefixes the post ID.
			lock (log) Assert.Contains(log, l => Regex.IsMatch(l, "Facebook dialog succeeded : \\{\"id\":\"100000001_\\d+\"\\}"));
			Click("Send App Request", 0.3f);
			lock (log) Assert.Contains(log, l => Regex.IsMatch(l, "Facebook dialog succeeded : \\{\"request\":\"\\d+\",\"to\":\\[\"100000001\"\\]\\}"));

			SignOutAndPick("100000001");
			Click("Get Gamer Info", 1f);
			Click("Get App Requests");
			Assert.Contains(message, Gui("TextArea").Skip(1));
		}

		[Fact]
		public void InAppPurchasesScreenRefusesAnUnpaidPurchase()
		{
			// Fresh inside Scene sets the same value.
			BillingNative.PayNextPurchase = false;
			Harness.Scene("PR_Menu_InAppPurchases");
			Click("Buy Small Pack");
			Assert.Contains("Purchase failed : ntp_coins_small_pack: not paid", PR_Config.Results);
			Assert.DoesNotContain("succeeded", PR_Config.Results);
			Assert.Contains(Gui("TextArea"), t => t.Contains("Purchase failed : ntp_coins_small_pack"));
		}

		[Fact]
		public void WorkflowScreenSignsInFindsTheInstalledFriendAndRanksAndSortsTheWeeklyScores()
		{
			Harness.Scene("PR_Menu_FacebookWorkFlow");
			// The workflow scene signs in and loads friends and the challenge by itself; one
			// second lets those replies arrive.
			EngineHost.Run(1f);
			Assert.Contains("Name : Test Player", Gui("Label"));
			Assert.Contains("PR_Facebook ID : 100001", Gui("Label"));
			Assert.Contains("100002", PR_Facebook.GetFriendsIDList().Cast<string>());
			Assert.NotNull(PR_Facebook.prChallenge);

			Click("Set weekly score");
			Click("Get Facebook Weekly Rank");
			Assert.Contains("Facebook Weekly Ranking : 1", Gui("Label"));

			// The friend's seeded weekly score (2500) is below the player's 36835: best first after the screen's own sort.
			PR_Config.Results = string.Empty;
			PR_Facebook.CompareFriendsScore("weekly_score", new ArrayList { "100002" });
			EngineHost.Run(0.2f);
			// The search starts at the sorting marker, so score lines printed before the sort
			// don't decide the order.
			string sorted = PR_Config.Results.Substring(PR_Config.Results.IndexOf("Sorting the weekly scores."));
			int player = sorted.IndexOf("\nTest Player : 36835"), friend = sorted.IndexOf("\nTest Friend : ");
			Assert.True(player >= 0 && friend > player, PR_Config.Results);
			Assert.Equal(new[] { "Test Player", "Test Friend" }, PR_Facebook.sortedChallengeScores.Cast<PR_FBScore>().Select(s => s.GamerName));
		}

		[Fact]
		public void PushScreenRegistersTheDeviceForTheGamerSoAPushReachesItUntilUnregistered()
		{
			Harness.Scene("PR_Menu_PushNotification");
			// Sets the gamer directly instead of signing in; registration reads the Facebook ID
			// from it.
			PR_Facebook.prGamer = new PR_Gamer("Test Player", "test.player@example.com", "100001");
			Click("Register Device");
			Assert.True(Logged("PushNative: register device with sender " + PR_Config.AndroidGCMID));
			Assert.Contains("\"device_token\":\"this_is_a_device_token_for_android\"", PR_Config.Results);
			Assert.Contains("\"facebook_id\":\"100001\"", PR_Config.Results);

			PR_Config.Results = string.Empty;
			EngineHost.TypeText(0, "100001");
			Click("Send Push Notification");
			Assert.Contains("\"sender_id\":\"100001\"", PR_Config.Results);
			Assert.Contains("\"devices\":1", PR_Config.Results);

			Click("UnRegister Device");
			// Emptied after UnRegister so that only the second push reply is checked.
			PR_Config.Results = string.Empty;
			Click("Send Push Notification");
			Assert.Contains("\"devices\":0", PR_Config.Results);
		}

		[Fact]
		public void UtilitiesScreenExchangesATokenForAnExtendedOneAndKeepsItOnARefusal()
		{
			Harness.Scene("PR_Menu_Utilities");
			EngineHost.TypeText(0, "test-token-100001");
			Click("Generate extended access token");
			// The second text field shows the returned token.
			string token = Gui("TextField").ElementAt(1);
			Assert.Matches("^long-token-[0-9a-f]+$", token);

			EngineHost.TypeText(0, "not-a-token");
			Click("Generate extended access token");
			Assert.True(Logged("400 Bad Request"));
			// After the 400 reply the field still shows the earlier token.
			Assert.Equal(token, Gui("TextField").ElementAt(1));
		}

		int Count(string name)
		{
			lock (log)
			{
				// Reads the number after the key in the last log line that carries it. Last throws
				// when no line has the key.
				Match m = Regex.Match(log.Last(l => l.Contains("\"" + name + "\":")), "\"" + name + "\":(\\d+)");
				return int.Parse(m.Groups[1].Value);
			}
		}

		[Fact]
		public void TestPelteRiaListsTheCampaignAppsAndCountsShowsAndClicks()
		{
			Harness.Scene("TestPelteRia");
			Click("Get App List");
			Assert.True(Logged("Jelly Jump") && Logged("Block Tower") && Logged("Word Hunt"));

			Click("Increase Show Count");
			// The baseline is taken after one show, because the server keeps these counts between
			// tests, so only differences are checked.
			int shown = Count("showed_count"), clicked = Count("clicked_count");
			Click("Increase Show Count");
			Assert.Equal(shown + 1, Count("showed_count"));
			Click("Increase Click Count");
			Assert.Equal(clicked + 1, Count("clicked_count"));
			Assert.Equal(shown + 1, Count("showed_count"));
		}

		[Fact]
		public void ConnectorsTakeAFullUrlAsGivenAndSendQueryValuesWhole()
		{
			Harness.Scene("TestPelteRia");
			string text = null;
			// A full URL passed with the last argument true is requested as given, with no host or
			// query added.
			string apps = PelteRia_Config.Scheme + PelteRia_Config.Host + ":" + PelteRia_Config.Port + "/campaign/apps?resource_key=" + PelteRia_Config.CampaignKey;
			PelteRia_Connector.Instance.HttpGet(apps, null, www => { text = www.text; return 0; }, true);
			EngineHost.Run(0.2f);
			Assert.Contains("Jelly Jump", text);

			text = null;
			// A relative path plus a Hashtable becomes a query string. The note holds &, = and +,
			// which must survive encoding.
			PelteRia_Connector.Instance.HttpGet("campaign/apps", new Hashtable { { "resource_key", PelteRia_Config.CampaignKey }, { "note", "Tom & Jerry = 1+1" } }, www => { text = www.text; return 0; });
			EngineHost.Run(0.2f);
			Assert.Contains("Jelly Jump", text);
			string url;
			// Drops the six characters of the "GET : " prefix to get the requested URL.
			lock (log) url = log.Last(l => l.StartsWith("GET : ")).Substring(6);
			Assert.Equal("Tom & Jerry = 1+1", HttpUtility.ParseQueryString(new Uri(url).Query)["note"]);
			// Loads a fresh scene before calling PR_Connector.
			Harness.Scene("PR_Menu_APITests");
			url = PR_Connector.Instance.GetFBStoryURL("story/level", new Hashtable { { "note", "Tom & Jerry = 1+1" } });
			Assert.Equal("Tom & Jerry = 1+1", HttpUtility.ParseQueryString(new Uri(url).Query)["note"]);
		}

		[Fact]
		public void AdunionEntryButtonsCallTheAdUnionSdkAndEscapeDestroysAdsAndQuits()
		{
			// The prefix of every logged ad SDK call.
			const string sdk = "AndroidJava: com.letang.adunion.JoyAd4Unity.";
			Harness.Scene("AdunionEntry");
			Assert.True(Logged(sdk + "InitAdunionUnity("));

			Click("Show game start ad", 0.05f);
			Click("Show game exit ad", 0.05f);
			Click("Show banner ad", 0.05f);
			Assert.True(Logged(sdk + "ShowAd(gamestart)") && Logged(sdk + "ShowAd(gameexit)"));
			Assert.True(Logged(sdk + "ShowBannerAd(" + AdUnionBannerPos.POS_LEFT_BOTTOM + ")"));

			log.Clear();
			PlayerProfile.HideAds = true;
			Click("Show banner ad", 0.05f);
			// With HideAds set, the banner button makes no SDK call.
			Assert.False(Logged("ShowBannerAd"));

			EngineHost.Key(KeyCode.Escape);
			EngineHost.Frame();
			// A single frame after Escape both destroys the ads and requests the quit.
			Assert.True(Logged(sdk + "DestroyAds()"));
			Assert.True(EngineHost.QuitRequested);
		}

		[Fact]
		public void ParsingFallsBackOnMissingOrBadKeysAndReadsTheGraphRequestShape()
		{
			Harness.Fresh();
			Hashtable empty = new Hashtable();
			// Missing keys yield an empty string, 0, 0d, or a date within a minute of now. "seven"
			// falls back to 0, and a failed read is logged.
			Assert.Equal(string.Empty, PR_Utility.ParseString(empty, "name"));
			Assert.Equal(0, PR_Utility.ParseInt(empty, "id"));
			Assert.Equal(0, PR_Utility.ParseInt(new Hashtable { { "id", "seven" } }, "id"));
			Assert.Equal(0d, PR_Utility.ParseDouble(empty, "score_data"));
			Assert.InRange(PR_Utility.ParseDate(empty, "created_at"), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
			Assert.True(Logged("Cannot parse the value of name"));

			Hashtable reply = (Hashtable)MiniJSON.jsonDecode("{\"id\":7,\"score_data\":12.5,\"email\":\"a&#x0040;b.example\",\"created_at\":\"2014-03-02T10:00:00Z\"}");
			Assert.Equal(7, PR_Utility.ParseInt(reply, "id"));
			Assert.Equal(12.5, PR_Utility.ParseDouble(reply, "score_data"));
			// The HTML entity in the email is decoded into "@".
			Assert.Equal("a@b.example", PR_Utility.ParseString(reply, "email"));
			// Compared as a UTC date so that the local time zone cannot shift the day.
			Assert.Equal(new DateTime(2014, 3, 2), PR_Utility.ParseDate(reply, "created_at").ToUniversalTime().Date);

			PR_FacebookRequest request = new PR_FacebookRequest();
			request.SetData((Hashtable)MiniJSON.jsonDecode("{\"id\":\"5001\",\"message\":\"Hi\",\"from\":{\"id\":\"100002\",\"name\":\"Test Friend\"},"
				+ "\"application\":{\"id\":\"app\",\"name\":\"Candy Pop\"}}"));
			// sender_id and app_name come from the nested from and application objects. Without
			// them both are empty strings.
			Assert.Equal(new[] { "Hi", "100002", "Candy Pop" }, new[] { request.message, request.sender_id, request.app_name });

			PR_FacebookRequest bare = new PR_FacebookRequest();
			bare.SetData((Hashtable)MiniJSON.jsonDecode("{\"id\":\"5002\",\"message\":\"Hello\"}"));
			Assert.Equal(new[] { "Hello", "", "" }, new[] { bare.message, bare.sender_id, bare.app_name });
		}

		static PR_FBScoresArray Friend(string name, string csv)
		{
			PR_FBScoresArray scores = new PR_FBScoresArray();
			// The name doubles as the Facebook ID; score_data holds one comma-separated score per
			// level.
			scores.SetData(new Hashtable { { "gamer_name", name }, { "facebook_id", name }, { "score_data", csv } });
			return scores;
		}

		[Fact]
		public void FriendsLevelScoresCountPlayedLevelsAndSortBestFirst()
		{
			Harness.Fresh();
			PR_FBScoresArray ann = Friend("Ann", "2400,4100,0,900"), bob = Friend("Bob", "3000"), cat = Friend("Cat", "100,5000,300");
			// Counting stops at the first 0, so Ann's "2400,4100,0,900" gives 2 rather than 3, and
			// an empty string gives 0.
			Assert.Equal(new[] { 2, 1, 3 }, new[] { ann.CurLevel, bob.CurLevel, cat.CurLevel });
			Assert.Equal(0, Friend("Dan", "").CurLevel);

			try
			{
				CP_Utility.FriendsScoresArrayList = new ArrayList { ann, bob, cat };
				Func<int, string> names = level => string.Join(",", CP_Utility.GetFriendScores(level).Cast<PR_FBScore>().Select(s => s.GamerName + " " + s.ScoreData));
				// Level 0 is sorted best first. Bob has no level 1 score, so he is left out there,
				// and no friend reaches level 4.
				Assert.Equal("Bob 3000,Ann 2400,Cat 100", names(0));
				Assert.Equal("Cat 5000,Ann 4100", names(1));
				Assert.Equal(string.Empty, names(4));
			}
			finally
			{
				// Reset in finally, because this static list would otherwise leak into later
				// tests.
				CP_Utility.FriendsScoresArrayList = null;
			}
		}
	}
}
