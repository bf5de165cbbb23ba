/*
 * Drives the social features through loaded scenes and checks both the game's own state and what
 * the Graph-style HTTP server recorded. Each test starts from Menu, or from Harness.Fresh plus
 * SignedOut, then taps UI objects by name or by screen position and advances engine time with
 * EngineHost.Run. It then queries the server directly as either test account through Graph, to see
 * requests, feed posts, stories and level scores. Engine log lines are collected through the
 * static EngineHost.LogHook so tests can assert that no exception was logged. Dispose unhooks the
 * log and signs out, which also empties both inboxes for the next test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using NorlaNo;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Social play through the composed scenes against the stand-in server: sign-in, awards, friends' requests and lives, friends' scores, the level story.</summary>
	public class SocialTests : IDisposable
	{
		/// <summary>
		/// Player is the account the native login reports, because SignedOut assigns it to
		/// TestUserID. Friend is the second account, whose inbox and requests the tests read and
		/// write.
		/// </summary>
		const string Player = "100001", Friend = "100002";
		/// <summary>
		/// One client is shared by every test. Calls use the blocking Send, so each helper returns
		/// only after the server has answered.
		/// </summary>
		static readonly HttpClient http = new HttpClient();
		/// <summary>
		/// Filled by the log hook that the constructor installs. Tests scan it for "Exception".
		/// </summary>
		readonly List<string> log = new List<string>();

		public SocialTests()
		{
			// xUnit builds a new instance for each test, so each test gets its own list. The hook
			// itself is static, so Dispose must clear it.
			EngineHost.LogHook = line => { lock (log) log.Add(line); };
		}

		public void Dispose()
		{
			EngineHost.LogHook = null;
			// Signing out here also deletes whatever requests a test left behind. Without it, the
			// Single and Count checks on inboxes in the next test would see stale requests.
			SignedOut();
		}

		#region Helpers
		/// <summary>Fresh engine and profile, signed out, both inboxes empty; then the menu scene with its intro done.</summary>
		static void Menu(int lives = 5)
		{
			// The profile is set after the reset but before LoadScene, because the menu scene
			// reads these values while it starts.
			Harness.Fresh();
			SignedOut();
			GlobalVariables.lastMenu = EMenu.MainMenu;
			PlayerProfile.CurDay = 1;
			PlayerProfile.LifeStartTime = DateTime.UtcNow.ToString();
			PlayerProfile.Lifes = lives;
			EngineHost.LoadScene("Menu_Main");
			// One Frame lets the new scene's objects start. The following second of run time lets
			// the intro finish before any tap.
			EngineHost.Frame();
			EngineHost.Run(1f);
		}

		static void SignedOut()
		{
			PlayRivals.LogoutFacebook();
			FacebookNative.TestUserID = Player;
			// A null scores list ensures friends' scores from an earlier sign-in cannot satisfy
			// the next test's checks.
			CP_Utility.FriendsScoresArrayList = null;
			CP_Utility.bFacebookAutoshare = true;
			GlobalVariables.lastFBShareType = FacebookShareType.None;
			GlobalVariables.bAdUnionOn = false;
			// ClearInbox returns at once while HostMap is null, so SignedOut can run before any
			// server is known.
			ClearInbox(Player);
			ClearInbox(Friend);
		}

		static void Tap(string name, float seconds = 1f)
		{
			Program.TapObject(name);
			EngineHost.Run(seconds);
		}

		static void Tap(Component c, float seconds = 1f)
		{
			// Projects the component's world position through the main camera and taps those
			// screen coordinates. This is used where several objects share a name, such as the
			// accept button on every request item.
			Vector3 p = Camera.main.WorldToScreenPoint(c.transform.position);
			EngineHost.Tap(new Vector2(p.x, p.y));
			EngineHost.Run(seconds);
		}

		static List<string> Texts()
		{
			// Keeps only Describe lines that begin with "text " and returns what follows the first
			// "): ". For example, a line such as "text Label (x): Log out" yields "Log out".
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

		/// <summary>A Graph call made straight to the stand-in server as the given test account.</summary>
		static string Graph(string method, string path, string asUser, params string[] fields)
		{
			// The access token is built from the account id, so the server treats the call as that
			// user. Extra fields come as flattened name, value pairs; for example, "message", "hi"
			// sets form["message"] = "hi".
			Dictionary<string, string> form = new Dictionary<string, string> { { "access_token", "test-token-" + asUser } };
			for (int i = 0; i < fields.Length; i += 2)
				form[fields[i]] = fields[i + 1];
			// Requests go to EngineHost.HostMap. The X-Original-Host header carries the Graph host
			// name the request is addressed to.
			string url = "http://" + EngineHost.HostMap + "/" + path;
			// For GET, the form goes into the query string with each value escaped. Any other
			// method sends it as a form-encoded body.
			HttpRequestMessage request = method == "GET"
				? new HttpRequestMessage(HttpMethod.Get, url + "?" + string.Join("&", form.Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value))))
				: new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form) };
			request.Headers.Add("X-Original-Host", "graph.facebook.com");
			return http.Send(request).Content.ReadAsStringAsync().Result;
		}

		static ArrayList Data(string method, string path, string asUser)
		{
			// Expects a JSON object with a "data" array. The casts throw if the reply has any
			// other shape.
			return (ArrayList)((Hashtable)MiniJSON.jsonDecode(Graph(method, path, asUser)))["data"];
		}

		static IEnumerable<Hashtable> Inbox(string user)
		{
			return Data("GET", "me/apprequests", user).Cast<Hashtable>();
		}

		static void ClearInbox(string user)
		{
			if (EngineHost.HostMap == null)
				return;
			// The inbox is copied with ToList before the loop, so the deletes do not change the
			// list being walked. Each delete is a POST of method=delete to the request's id.
			foreach (Hashtable r in Inbox(user).ToList())
				Graph("POST", (string)r["id"], user, "method", "delete");
		}

		/// <summary>The friend sends the player a request, as the friend's own dialog would.</summary>
		static void FriendSends(string message)
		{
			// Posts to the player's apprequests while authenticated as the friend.
			Graph("POST", Player + "/apprequests", Friend, "message", message);
		}

		static FBRequestItem Item(string tag)
		{
			// Returns the first request item whose description contains the tag, or null when none
			// matches.
			return FindAll<FBRequestItem>().FirstOrDefault(i => i.txtDescription.text.Contains(tag));
		}
		#endregion

		[Fact]
		public void SignInTurnsTheButtonToLogOutAndLoadsTheFriendsAndSignOutClearsThem()
		{
			Menu();
			Tap("Log in", 2f);
			Assert.True(PlayRivals.IsSessionValid());
			Assert.Contains("Log out", Texts());
			Assert.Equal(Player, PR_Facebook.prGamer.FacebookID);
			Assert.Contains("Test Player", PlayerPrefs.GetString(PR_Prefs.FacebookProfile.ToString(), string.Empty));
			// Signing in also loads the friends' score list, and the friend must appear in it.
			Assert.Contains(CP_Utility.FriendsScoresArrayList.Cast<PR_FBScoresArray>(), s => s.FacebookID == Friend);

			Tap("Log out");
			Assert.False(PlayRivals.IsSessionValid());
			Assert.Contains("Log in", Texts());
			// After signing out the list is empty rather than null, even though Menu started it as
			// null.
			Assert.Empty(CP_Utility.FriendsScoresArrayList);
			Assert.Null(PR_Facebook.prGamer);
			Assert.False(PlayerPrefs.HasKey(PR_Prefs.FacebookProfile.ToString()));
			Tap("Play", 1.5f);
			// With nobody signed in, no level group may show any friend profile.
			Assert.All(FindAll<LevelGroup>(), g => Assert.DoesNotContain(g.FriendProfilesSpawnPoints.Cast<Transform>(), t => t.gameObject.activeSelf));
			Assert.DoesNotContain(log, l => l.Contains("Exception"));
		}

		[Fact]
		public void InviteAndShareSendTheirDialogsAndEachAwardIsPaidOnce()
		{
			Menu();
			Tap("Log in", 2f);
			Tap("Invite");
			// The first invite both sends the request and pays 1000 coins, starting from the fresh
			// profile's balance.
			Assert.Contains(Inbox(Friend), r => (string)r["message"] == "Join me in Candy Pop!");
			Assert.Equal(1000, PlayerProfile.Coins);
			Assert.Contains("1000", Texts());
			Assert.Contains("Thanks for inviting your friends! You got 1000 coins.", Texts());
			Tap("btnOK");
			Tap("Invite");
			// A second invite still sends a request, two in all, but the coin balance does not
			// change.
			Assert.Equal(2, Inbox(Friend).Count());
			Assert.Equal(1000, PlayerProfile.Coins);

			Tap("Share");
			Hashtable post = Data("GET", "me/feed", Player).Cast<Hashtable>().Last();
			Assert.Equal("Candy Pop", post["name"]);
			Assert.Equal("A sweet tap-to-pop puzzle", post["caption"]);
			Assert.Equal("Come and pop candies with me in Candy Pop!", post["message"]);
			Assert.Equal(Config_Links.fanPageURL, post["link"]);
			// The first share adds 500 coins: 1000 + 500 = 1500. A second share adds nothing.
			Assert.Equal(1500, PlayerProfile.Coins);
			Tap("btnOK");
			Tap("Share");
			Assert.Equal(1500, PlayerProfile.Coins);
			Assert.True(PlayerProfile.FBInviteFriends && PlayerProfile.FBWallPost);
		}

		[Fact]
		public void AcceptingAFriendsSentLivesAddsOneEachUpToTheMaximumAndHelpingAnAskSendsALife()
		{
			Menu(lives: 4);
			Tap("Log in", 2f);
			// A random eight-character tag keeps these messages distinct from any others in the
			// inboxes.
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			FriendSends("gift one " + tag + " (Sending Life)");
			FriendSends("gift two " + tag + " (Sending Life)");
			FriendSends("help me " + tag + " (Asking Life)");
			FriendSends("play with me " + tag);
			int received = Data("GET", "me/candy-pop:received", Player).Count;

			Tap("btnMessages", 1.5f);
			// Four requests were sent, but the plain "play with me" message has no life marker and
			// gets no item.
			Assert.Equal(3, FindAll<FBRequestItem>().Length);	// the life requests only, matched by their text
			Assert.Contains("gift one " + tag + " ", Texts());
			Assert.Equal("Help", Item("help me").btnAccept.GetComponentInChildren<tk2dTextMesh>().text);

			Tap(Item("gift one").btnAccept);
			// Starting from 4 lives, the first gift gives 5. The second gift is accepted without
			// going past the maximum, yet it still adds a received story, giving two in all.
			Assert.Equal(5, PlayerProfile.Lifes);
			Assert.Equal("5", PlayerInfoBox.instance.txtLife.text);
			Tap(Item("gift two").btnAccept);
			Assert.Equal(5, PlayerProfile.Lifes);	// capped
			Assert.Equal(received + 2, Data("GET", "me/candy-pop:received", Player).Count);

			Tap(Item("help me").btnAccept);
			// Accepting or helping removes each life request from the player's inbox, so only the
			// plain message is left.
			Assert.Equal(new[] { "play with me " + tag }, Inbox(Player).Select(r => (string)r["message"]));
			// Helping an ask sends the friend exactly one life request from the player.
			Hashtable sent = Inbox(Friend).Single();
			Assert.Equal("Here is a life for you! (Sending Life)", sent["message"]);
			Assert.Equal(Player, ((Hashtable)sent["from"])["id"]);
			Assert.DoesNotContain(log, l => l.Contains("Exception"));
		}

		[Fact]
		public void PollingOpensTheBoxOnlyForALifeRequestAndPollsAgainAfterTheBoxIsClosed()
		{
			Menu();
			Tap("Log in", 2f);
			FriendSends("just saying hello");
			// Ten seconds of run time let the polling run. A request without a life marker must
			// not open the box.
			EngineHost.Run(10f);
			Assert.Null(Find<FriendsMessageBox>());

			FriendSends("a gift (Sending Life)");
			EngineHost.Run(10f);
			FriendsMessageBox box = Find<FriendsMessageBox>();
			Assert.NotNull(box);
			Assert.Single(FindAll<FBRequestItem>());
			// The message count shows 2 because both requests are counted, although only the life
			// request is listed.
			Assert.Equal("2", PlayerInfoBox.instance.txtMessageCount.text);

			Tap(box.btnClose);
			Assert.Null(Find<FriendsMessageBox>());
			EngineHost.Run(10f);
			Assert.NotNull(Find<FriendsMessageBox>());	// the gift is still there, so the next poll opens it again
		}

		[Fact]
		public void WithoutLivesTheLevelSelectionAndTheSummaryBoxesAskFriendsForALife()
		{
			// With 0 lives, choosing stage 1 offers to ask friends. Cancel, as the test shows, is
			// the tap after which the ask request is found in the friend's inbox.
			Menu(lives: 0);
			Tap("Log in", 2f);
			Tap("Play", 1.5f);
			Tap("btnGumballTower1", 1.5f);
			Tap(FindAll<StageButton>().First(s => s.GetComponentInChildren<tk2dTextMesh>().text == "1"));
			Tap("Cancel");
			Hashtable ask = Inbox(Friend).Single();
			Assert.Equal("I ran out of lives. Can you send me one? (Asking Life)", ask["message"]);
			Assert.Equal(Player, ((Hashtable)ask["from"])["id"]);
			// Emptied so the Single check after the summary box sees only the second ask.
			ClearInbox(Friend);

			GlobalVariables.curLevel = 2;
			PlayerProfile.CurLevel = 2;
			EngineHost.LoadScene("Game");
			EngineHost.Run(1f);
			Tap("btnPlay", 2.6f);
			// The score is set to 0 before Initialise builds the summary box. Lives are set to 0
			// before its restart button is tapped, so the restart leads to the same ask.
			InGameGUIManager.instance.actualScore = 0;
			Find<InGameSummaryMenu>().Initialise();
			EngineHost.Run(1f);
			PlayerProfile.Lifes = 0;
			Tap(Find<SummaryBox>().btnRestart);
			Tap("Cancel");
			Assert.Equal("I ran out of lives. Can you send me one? (Asking Life)", Inbox(Friend).Single()["message"]);
		}

		[Fact]
		public void TheLevelGroupAndTheBriefingShowTheFriendWhoReachedThemWithTheScore()
		{
			Menu();
			Tap("Log in", 2f);
			PlayerProfile.CurLevel = 1;
			Tap("Play", 1.5f);
			// The friend has played levels 1-3: in the first group, not in the second.
			LevelGroup[] groups = FindAll<LevelGroup>().OrderBy(g => g.LevelGroupNum).ToArray();
			Func<LevelGroup, int> shown = g => g.FriendProfilesSpawnPoints.Cast<Transform>().Count(t => t.gameObject.activeSelf);
			Assert.Equal(1, shown(groups[0]));
			Assert.Equal(0, shown(groups[1]));
			// The friend's profile picture must have been loaded into the card's material.
			Assert.NotNull(groups[0].FriendProfilesSpawnPoints.GetChild(0).GetComponent<FriendInfoBox>().profilePicture.renderer.material.mainTexture);

			Tap("btnGumballTower1", 1.5f);
			// Six seconds cover loading the Game scene and opening the briefing.
			Tap(FindAll<StageButton>().First(s => s.GetComponentInChildren<tk2dTextMesh>().text == "2"), 6f);
			Assert.Equal("Game", Application.loadedLevelName);
			FriendInfoBox card = Find<BriefingBox>().FriendsProfileSpawnPoint.GetComponentInChildren<FriendInfoBox>();
			// The card shows the friend's name, the friend's score on this level and rank 1.
			Assert.Equal(new[] { "Test", "4100", "1" }, new[] { card.txtName.text, card.txtScore.text, card.txtRank.text });
		}

		[Fact]
		public void AWonLevelSendsTheLevelScoresAndOnAFirstClearWithAutoshareTheStory()
		{
			Harness.Fresh();
			SignedOut();
			GlobalVariables.curLevel = 2;
			PlayerProfile.CurLevel = 2;
			EngineHost.LoadScene("Game");
			EngineHost.Frame();
			// Fetches the gamer info straight from the Game scene, with no menu sign-in. The test
			// needs prGamer set before scores are sent.
			PlayRivals.GetGamerInfo(true);
			EngineHost.Run(2f);
			Assert.NotNull(PR_Facebook.prGamer);
			Tap("btnPlay", 2.6f);
			InGameSummaryMenu menu = Find<InGameSummaryMenu>();
			Func<ArrayList> stories = () => Data("GET", "me/candy-pop:completed", Player);
			int before = stories().Count;
			// LevelScores is indexed by curLevel, and story titles count from one. So curLevel 2
			// is the third level, and its story title reads "Level 3".
			int best = 6500;

			// A replay beats the best score: the scores go up, but no story.
			PlayerProfile.CurLevel = 5;
			// With CurLevel 5 ahead of curLevel 2, the level was already cleared, so this win
			// counts as a replay.
			GlobalVariables.curLevel = 2;
			InGameGUIManager.instance.actualScore = best;
			menu.Initialise();
			EngineHost.Run(1f);
			Assert.Equal(before, stories().Count);
			Assert.Equal(best, LevelScores()[2]);

			// A first clear of level 3 shares the story.
			PlayerProfile.CurLevel = 2;
			GlobalVariables.curLevel = 2;
			// With CurLevel equal to curLevel the win is a first clear. The stored best score is
			// reset to 0 before this second win is recorded.
			PlayerProfile.SetLevelScores(2, 0);
			InGameGUIManager.instance.actualScore = best + 1;
			menu.Initialise();
			EngineHost.Run(1f);
			Assert.Equal(best + 1, LevelScores()[2]);
			ArrayList after = stories();
			Assert.Equal(before + 1, after.Count);
			Assert.Contains("title=Level%203", (string)((Hashtable)after[after.Count - 1])["level"]);

			// Without autoshare, no story.
			CP_Utility.bFacebookAutoshare = false;
			// CurLevel is set back to 2 so this win is again a first clear. Only the turned-off
			// autoshare can then explain why no story is added.
			PlayerProfile.CurLevel = 2;
			GlobalVariables.curLevel = 2;
			menu.Initialise();
			EngineHost.Run(1f);
			Assert.Equal(before + 1, stories().Count);
		}

		/// <summary>The player's level scores as the server keeps them.</summary>
		static int[] LevelScores()
		{
			// friend_ids holds only the player, so rows[0] is the player's row. score_data is a
			// comma-separated list of ints indexed by level number.
			string url = "http://" + EngineHost.HostMap + "/score/friends_scores_array_list?app_key=" + PR_Config.AppKey + "&game_id=" + PR_Config.GameID
				+ "&facebook_id=" + Player + "&friend_ids=" + Player + "&score_desc=" + PlayerProfile.prefLevelScores;
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
			// This request names the game's score host in the header, where Graph calls name the
			// Graph host.
			request.Headers.Add("X-Original-Host", PR_Config.Host);
			ArrayList rows = (ArrayList)MiniJSON.jsonDecode(http.Send(request).Content.ReadAsStringAsync().Result);
			return ((string)((Hashtable)rows[0])["score_data"]).Split(',').Select(int.Parse).ToArray();
		}
	}
}
