/*
 * Drives whole levels of the Game scene through simulated taps, keys and frame steps, and checks
 * the board, the score, the level-end rules and the saved profile. Level resets the engine and
 * profile and loads the scene with a fixed random seed, so the starting board repeats; Play then
 * advances past the briefing into live play. Paint overwrites piece types to set up an exact
 * layout, and At, Pair, Tap and TapScreen turn board cells or screen fractions into taps. Several
 * rule tests call InGameSummaryMenu.Initialise directly with set scores, to check stars, coins and
 * win rules without playing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Playing a level in the composed Game scene: briefing, board, taps, level end, summary, pause.</summary>
	public class GameTests
	{
		#region Helpers
		/// <summary>Fresh engine and profile, then the Game scene for that level (its first frame run).</summary>
		static void Level(int level, int lives = 5, int coins = 0, int profileLevel = -1)
		{
			// Every global flag and profile value is set before LoadScene, so the scene's first
			// frame already sees them; profileLevel -1 makes the played level the highest unlocked
			// one, while a higher value turns it into a replay, as the Close and pause-restart
			// tests use.
			Harness.Fresh();
			FacebookNative.Logout();
			NorlaNo.PR_Facebook.prGamer = null;
			GlobalVariables.curLevel = level;
			GlobalVariables.bGamePaused = false;
			GlobalVariables.bAdUnionOn = false;
			GlobalVariables.lastMenu = EMenu.None;
			PlayerProfile.CurLevel = profileLevel < 0 ? level : profileLevel;
			PlayerProfile.Lifes = lives;
			PlayerProfile.Coins = coins;
			// The fixed seed keeps the starting board the same on each run, so Pair finds the same
			// group every time.
			Random.seed = 7;
			EngineHost.LoadScene("Game");
			EngineHost.Frame();
		}

		/// <summary>Play in the briefing once it has slid in, then the board is built and "Go!" has been shown.</summary>
		static void Play()
		{
			// The first second lets the briefing slide in before btnPlay is tapped; the 2.6 s
			// after cover the board build and Ready/Go!, so the next tap reaches a live board.
			EngineHost.Run(1f);
			Player.Program.TapObject("btnPlay");
			EngineHost.Run(2.6f);
		}

		static void Tap(Component c)
		{
			// Projects the piece's world position through the main camera to screen pixels and
			// taps there; the depth of the projected point is dropped.
			Vector3 p = Camera.main.WorldToScreenPoint(c.transform.position);
			EngineHost.Tap(new Vector2(p.x, p.y));
		}

		static void TapScreen(float x, float y)
		{
			// x and y are fractions of the screen with y counted from the top, turned into
			// bottom-up pixels: on an 800x600 screen, (0.25, 0.1) is pixel (200, 540).
			EngineHost.Tap(new Vector2(x * Screen.width, (1 - y) * Screen.height));
		}

		static Candy At(int row, int col)
		{
			// Row 0 is the bottom row; an emptied cell holds null, so this returns null there.
			GameObject o = CandyManager.instance.candyArray[row, col];
			return o == null ? null : o.GetComponent<Candy>();
		}

		/// <summary>Sets the pieces' types, rows given top first: a apple, b blueberry, g grape, m mango, c chocolate.</summary>
		static void Paint(params string[] rows)
		{
			// The first string goes to the highest row: with six strings, rows[0] paints row 5 and
			// rows[5] row 0. A letter's index in "abgm" is cast to CandyType (a 0, b 1, g 2, m 3);
			// a string longer than the board or an empty cell makes this throw.
			for (int i = 0; i < rows.Length; i++)
				for (int col = 0; col < rows[i].Length; col++)
					At(rows.Length - 1 - i, col).type = rows[i][col] == 'c' ? CandyType.Block_Chocolate : (CandyType)"abgm".IndexOf(rows[i][col]);
		}

		/// <summary>The first piece on the board that has a same-type neighbour.</summary>
		static Candy Pair()
		{
			// Needs a full board, since an empty cell makes GetComponent fail, and at least one
			// pair, else First throws; every test calls it before any piece is removed.
			return CandyManager.instance.candyArray.Cast<GameObject>().Select(o => o.GetComponent<Candy>()).First(c => c.HasNeighbourhoodCandy());
		}

		static string Text(string name)
		{
			// Throws if no object has that name.
			return GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
		}

		static T Find<T>() where T : Object
		{
			return Object.FindObjectOfType<T>();
		}
		#endregion

		#region Jobs through taps
		[Fact]
		public void OnASeededBoardATapSelectsTheGroupAndASecondTapPopsItForScoreAndAMove()
		{
			Level(3);	// TargetMove, 6 moves, 6x6
			Play();
			Candy first = Pair();
			Tap(first);
			EngineHost.Run(0.1f);

			Candy[] group = Object.FindObjectsOfType<Candy>().Where(c => c.bSelected).ToArray();
			int n = group.Length;
			Assert.True(n >= 2);
			Assert.Equal(n, CandyManager.instance.NeighbourhoodCount);
			Assert.All(group, c => Assert.Equal(first.type, c.type));
			// The preview and the score both follow (n - 1) x 25 x n: a group of 3 gives 2 x 25 x
			// 3 = 150, and a group of 4 gives 300.
			Assert.Equal(n + "Blocks => " + (n - 1) * 25 * n + " points", Find<ScoreBox>().txtPointsReceived.text);
			// Selecting scores nothing; only the second tap on the same group pops it.
			Assert.Equal(0f, InGameGUIManager.instance.actualScore);

			Tap(first);
			EngineHost.Run(1.5f);
			int score = (n - 1) * 25 * n;
			Assert.Equal(score, InGameGUIManager.instance.actualScore);
			Assert.Equal(score, int.Parse(Text("Txt_Score")));
			// One pop uses one of the six moves.
			Assert.Equal(5, LevelBehaviors.instance.MovesLeft);
			Assert.Equal("5", Text("Txt_Objective"));
			// The 6x6 board's 36 cells less the n popped pieces, none of which is still in
			// candyArray.
			Assert.Equal(36 - n, CandyManager.instance.GetRemainingCandy());
			Assert.DoesNotContain(CandyManager.instance.candyArray.Cast<GameObject>(), o => o != null && group.Contains(o.GetComponent<Candy>()));
		}

		[Fact]
		public void AWonLevelSavesStarsBestScoreAndTheNextLevelAndContinueCostsOneLife()
		{
			Level(2, lives: 3);	// TargetScore 2950 / 3850 / 5350, reward 22
			Play();
			// 17 grapes, then 15 mangoes; the four left close into column 0 with no pair among them.
			Paint("gggggg", "gggggg", "gggggb", "mmmmma", "mmmmmb", "mmmmma");
			Candy left = At(0, 5);
			// Grapes go first: 17 pieces score 16 x 25 x 17 = 6800; the 15 mangoes then add 14 x
			// 25 x 15 = 5250.
			Tap(At(5, 0));
			Tap(At(5, 0));
			EngineHost.Run(2f);
			Tap(At(0, 0));
			Tap(At(0, 0));
			EngineHost.Run(6.5f);

			// Column 5 keeps a, b, a, b from the bottom; once columns 0 to 4 are empty it closes
			// into column 0, and no two neighbours match, so the level ends.
			Assert.Same(left, At(0, 0));
			SummaryBox summary = Find<SummaryBox>();
			Assert.NotNull(summary);
			Assert.True(LevelBehaviors.bLevelWon);
			// Shown level numbers are one above the index: curLevel 2 shows as Level 3, and 3
			// shows as "4" below.
			Assert.Equal("Level 3\nCompleted", summary.txtLevelCompleted.text);
			Assert.Equal("12050", summary.txtScore.text);	// 6800 + 5250
			Assert.Equal("600", summary.txtBlockBonus.text);	// 100 a piece under 10 left
			// 12650 is past the 5350 mark, so 3 stars.
			Assert.Equal(3, PlayerProfile.GetLevelStars(2));
			// The saved best adds the block bonus to the summary score: 4 pieces left give (10 -
			// 4) x 100 = 600, and 12050 + 600 = 12650.
			Assert.Equal(12650, PlayerProfile.GetLevelScores(2));
			Assert.Equal(3, PlayerProfile.CurLevel);
			Assert.Equal(44, PlayerProfile.Coins);	// first win, 3 stars: reward x 2
			Assert.Equal(4, PlayerProfile.Lifes);	// a won level gives the life back

			Tap(summary.btnContinue);
			EngineHost.Run(1f);
			Assert.Equal("Game", Application.loadedLevelName);
			Assert.Equal(3, GlobalVariables.curLevel);
			Assert.Equal("4", Find<BriefingBox>().Txt_LevelNum.text);
			Assert.Equal(3, PlayerProfile.Lifes);	// one life for the next level, not two
		}

		[Fact]
		public void ABriefingBuysAPowerupForItsPriceAndWithoutEnoughCoinsOffersTheStore()
		{
			Level(2, coins: 500);
			BriefingBox briefing = Find<BriefingBox>();
			EngineHost.Run(1f);
			Assert.Equal("500", briefing.Txt_Coins.text);

			Tap(briefing.btnBomb);	// 300
			Assert.Equal(1, PlayerProfile.PowerupsBombsAmount);
			// 500 - 300 = 200, and the label shows it with no frame run in between.
			Assert.Equal(200, PlayerProfile.Coins);
			Assert.Equal("200", briefing.Txt_Coins.text);
			Assert.Null(Find<MessageBox>());

			Tap(briefing.btnMasterBomb);	// 500
			// 200 coins do not cover 500, so neither the count nor the coins change and the Oops
			// box opens instead.
			Assert.Equal(0, PlayerProfile.PowerupsMasterBombsAmount);
			Assert.Equal(200, PlayerProfile.Coins);
			MessageBox box = Find<MessageBox>();
			Assert.Equal("Oops", box.txtTile.text);

			EngineHost.Run(1f);
			Tap(box.btnOK);	// "Store"
			EngineHost.Run(0.7f);
			Assert.Equal(EMenu.StoreMenu, GlobalVariables.lastMenu);
			Assert.Equal("Menu_Main", Application.loadedLevelName);
		}

		[Fact]
		public void BriefingCloseReturnsToTheMenuAndRefundsTheLifeOfTheCurrentLevelOnly()
		{
			// (lives, highest unlocked level, lives after Close) for level 2
			foreach (int[] c in new[] { new[] { 4, 2, 5 }, new[] { 5, 2, 5 }, new[] { 4, 6, 4 } })
			{
				// Each case starts again from Level, so no state carries over between cases.
				Level(2, lives: c[0], profileLevel: c[1]);
				EngineHost.Run(1f);
				Player.Program.TapObject("btnClose");
				// 4 lives on the current level come back to 5; 5 stay 5, so the refund stops at
				// five; on a replay, with level 6 unlocked, 4 stay 4.
				Assert.Equal(c[2], PlayerProfile.Lifes);
				EngineHost.Run(0.7f);
				Assert.Equal("Menu_Main", Application.loadedLevelName);
			}
		}

		[Fact]
		public void PauseOpensResumeRestartAndExitAndTheBoardIgnoresTapsMeanwhile()
		{
			Level(3);
			Play();
			EngineHost.Key(KeyCode.Space);	// no key ends the level
			EngineHost.Run(0.5f);
			Assert.Null(Find<SummaryBox>());
			Assert.Equal(0f, InGameGUIManager.instance.actualScore);
			Player.Program.TapObject("btnPause");
			EngineHost.Run(1f);
			Assert.True(GlobalVariables.bGamePaused);
			// The pause menu holds three such buttons; the taps here and in the pause-restart test
			// put restart at x 0.25, resume at 0.5 and exit at 0.75, all at mid-height.
			Assert.Equal(3, Object.FindObjectsOfType<QuadButton>().Count(b => b.name == "btnSquareRounded(Clone)"));
			// Sends the board's click message directly rather than tapping the screen, so a
			// NeighbourhoodCount of 0 shows that the board itself ignores clicks while paused.
			Messenger<TouchInfo>.Invoke("ClickedOnObject", new TouchInfo { objGame = Pair().gameObject });
			Assert.Equal(0, CandyManager.instance.NeighbourhoodCount);

			TapScreen(0.5f, 0.5f);	// resume
			EngineHost.Run(1f);
			Assert.False(GlobalVariables.bGamePaused);
			Assert.Equal(0, Object.FindObjectsOfType<QuadButton>().Count(b => b.name == "btnSquareRounded(Clone)"));

			// Escape pauses just as btnPause does.
			EngineHost.Key(KeyCode.Escape);
			EngineHost.Run(1f);
			Assert.True(GlobalVariables.bGamePaused);
			TapScreen(0.75f, 0.5f);	// exit
			EngineHost.Run(1.1f);
			Assert.Equal("Menu_Main", Application.loadedLevelName);
			Assert.False(GlobalVariables.bGamePaused);	// the next level can pause again
		}

		[Fact]
		public void ATimedLevelCountsDownOnlyAfterReadyGoAndEndsAtZero()
		{
			Level(6);	// TargetTime, 35 s, 7x7
			EngineHost.Run(1f);
			Player.Program.TapObject("btnPlay");
			ReadyBox ready = null;
			// Steps single frames, at most 90 (3 s at 1/30 s each), until the ReadyBox exists and
			// reads Ready.
			for (int i = 0; i < 90 && (ready == null || ready.txtReady.text != "Ready"); i++)
			{
				EngineHost.Frame();
				ready = Find<ReadyBox>();
			}
			Assert.Equal("Ready", ready.txtReady.text);
			Tap(Pair());
			Assert.Equal(0, CandyManager.instance.NeighbourhoodCount);	// no taps before Go
			EngineHost.Run(0.5f);
			// Before Go the objective reads 00:00, not the 35 s limit; the running clock below
			// uses a single minute digit.
			Assert.Equal("00:00", Text("Txt_Objective"));

			EngineHost.Run(0.6f);
			Assert.Equal("Go!", ready.txtReady.text);
			EngineHost.Run(2f);
			// Either 33 or 32 s are left about 2 s after Go, depending on where Go fell inside the
			// 0.6 s step.
			Assert.Matches("^0:3[23]$", Text("Txt_Objective"));
			Assert.False(LevelBehaviors.bLevelFinished);

			// 2 + 33.5 s after Go is past the 35 s limit.
			EngineHost.Run(33.5f);
			Assert.True(LevelBehaviors.bLevelFinished);
			Assert.True(AlertBox.instance.bShowed);
			// The alert shows first and the summary follows within 4 s; with nothing popped, the
			// level is lost.
			EngineHost.Run(4f);
			Assert.NotNull(Find<SummaryBox>());
			Assert.False(LevelBehaviors.bLevelWon);
		}
		#endregion

		#region Rules
		[Fact]
		public void FloodFillIsOrthogonalPullsInAdjacentChocolateOnlyAndSurvivorsFall()
		{
			Level(8);	// TargetChocolates, 4 chocolates, 7x7
			Play();
			Paint("ababagg", "bababab", "abababa", "bababab", "agababa", "gababab", "ggccaba");
			// Row 0 is "ggccaba": grapes at (0,0), (0,1) and (1,0), and chocolates at (0,2) and
			// (0,3). The grape at (2,1) touches (1,0) only diagonally, and (0,3) touches no grape.
			Candy loneGrape = At(2, 1), otherChocolate = At(0, 3), above0 = At(2, 0), top0 = At(6, 0), above2 = At(1, 2);

			Tap(loneGrape);
			Tap(otherChocolate);
			Assert.Equal(0, CandyManager.instance.NeighbourhoodCount);	// no pair, and chocolate alone is not a group

			Tap(At(0, 0));
			Candy[] group = { At(0, 0), At(0, 1), At(1, 0), At(0, 2) };
			// The three grapes plus the chocolate at (0,2), which touches (0,1); the chocolate at
			// (0,3) could be reached only through (0,2), so it stays out.
			Assert.Equal(4, CandyManager.instance.NeighbourhoodCount);
			Assert.All(group, c => Assert.True(c.bSelected));
			Assert.False(loneGrape.bSelected);	// diagonal
			Assert.False(otherChocolate.bSelected);	// chocolate does not spread to chocolate

			Tap(At(0, 0));
			EngineHost.Run(1.5f);
			// Four pieces, the chocolate included: 3 x 25 x 4 = 300.
			Assert.Equal(300f, InGameGUIManager.instance.actualScore);
			Assert.Equal(3, LevelBehaviors.instance.ChocolatesLeft);
			Assert.Same(above0, At(0, 0));
			// Column 0 lost two pieces, so each piece above falls two rows (row 2 to 0, row 6 to
			// 4), leaving rows 5 and 6 empty; columns 1 and 2 each lost one.
			Assert.Same(top0, At(4, 0));
			Assert.Null(At(5, 0));
			Assert.Same(loneGrape, At(1, 1));
			Assert.Same(above2, At(0, 2));
			Assert.Equal(0, above0.curRow);
			// The transform itself has moved to the centre of cell (0,0), compared to one decimal
			// place.
			Assert.Equal(GridManager.instance.GetGridCellCenter(0, 0).y, above0.transform.position.y, 1);
			Assert.False(LevelBehaviors.bLevelFinished);	// the grape pair at the top is still a move
		}

		[Fact]
		public void AGridPositionMapsToItsCellIndexAndOnlyTheBoardIsInBounds()
		{
			Level(2);	// 6x6
			Play();
			GridManager grid = GridManager.instance;
			Vector3 cell = grid.GetGridCellCenter(2, 1);
			Assert.True(grid.IsInBounds(cell));
			// The index is row x 6 + col: (2,1) gives 13 and the last cell (5,5) gives 35; rows 6
			// and -1 lie off the board.
			Assert.Equal(2 * 6 + 1, grid.GetGridIndex(cell));
			Assert.Equal(5 * 6 + 5, grid.GetGridIndex(grid.GetGridCellCenter(5, 5)));
			Assert.False(grid.IsInBounds(grid.GetGridCellCenter(6, 1)));
			Assert.False(grid.IsInBounds(grid.GetGridCellCenter(-1, 1)));
		}

		[Fact]
		public void AJoystickAnswersWhetherItsTextureHoldsATouch()
		{
			Harness.Fresh();
			GameObject stick = new GameObject("Joystick");
			// Kept inactive while its parts are added, so the start-up code that runs at
			// activation sees btnDPad already set.
			stick.SetActive(false);
			stick.AddComponent<GUITexture>();
			Joystick joystick = stick.AddComponent<Joystick>();
			joystick.btnDPad = new GameObject("btnDPad").AddComponent<QuadButton>();
			stick.SetActive(true);
			Assert.False(joystick.ContainsPosition(new Vector2(540, 960)));
		}

		[Fact]
		public void AnEmptiedColumnClosesLeftNoPairLeftEndsTheLevelAndALossSavesNothingButRestartCostsALife()
		{
			Level(2, lives: 3);
			Play();
			// Column 2 holds six grapes, the only group; every other row and column alternates.
			Paint("cagbab", "cbgaba", "bagbab", "abgaba", "bagbab", "abgaba");	// two touching chocolates are no move
			Candy[] col3 = Enumerable.Range(0, 6).Select(r => At(r, 3)).ToArray();
			Candy[] col5 = Enumerable.Range(0, 6).Select(r => At(r, 5)).ToArray();
			Tap(At(0, 2));
			Tap(At(0, 2));
			// Six grapes score 5 x 25 x 6 = 750, far below 2950, so the level ends as a loss.
			EngineHost.Run(1.5f);
			// With column 2 emptied, columns 3 to 5 each move one place left and column 5 stays
			// empty; the new neighbours still alternate, so no move is left.
			for (int r = 0; r < 6; r++)
			{
				Assert.Same(col3[r], At(r, 2));
				Assert.Same(col5[r], At(r, 4));
				Assert.Null(At(r, 5));
			}
			Assert.True(LevelBehaviors.bLevelFinished);

			EngineHost.Run(3.5f);
			SummaryBox summary = Find<SummaryBox>();
			Assert.NotNull(summary);
			Assert.False(LevelBehaviors.bLevelWon);
			Assert.StartsWith("Sorry!", summary.txtLevelCompleted.text);
			Assert.False(summary.btnContinue.bActivated);
			Assert.Equal(0, PlayerProfile.GetLevelStars(2));
			Assert.Equal(0, PlayerProfile.GetLevelScores(2));
			Assert.Equal(2, PlayerProfile.CurLevel);
			// 22 / 10 = 2.2 gives 2 coins.
			Assert.Equal(2, PlayerProfile.Coins);	// a tenth of the reward
			// A loss leaves the 3 lives as they were; only Restart below takes one.
			Assert.Equal(3, PlayerProfile.Lifes);

			Tap(summary.btnRestart);
			Assert.Equal(2, PlayerProfile.Lifes);
			EngineHost.Run(1f);
			// Compares with Unity's overloaded ==, which is true for a destroyed object, whereas
			// Assert.Null would see the C# reference that is still held.
			Assert.True(summary == null);	// reloaded
			Assert.Equal(2, GlobalVariables.curLevel);
			Assert.NotNull(Find<BriefingBox>());
		}

		[Fact]
		public void AnArmedPowerUpOrMagicCandyClearsOnlyItsOwnPiecesAndDropsTheSelectedGroup()
		{
			Level(2);
			Play();
			PlayerProfile.PowerupsVCAmount = 1;
			PlayerProfile.PowerupsMagicCandyAmount = 1;
			PowerupsBox.instance.CheckPowerups();	// shows the two slots
			Paint("ababab", "bababa", "ababab", "bababa", "ababab", "ggbaba");
			Candy g0 = At(0, 0), g1 = At(0, 1);

			// The grape pair is selected first, to check that arming a power-up drops the
			// selection without popping it.
			Tap(g0);
			Player.Program.TapObject("btnVerticalClear");
			Tap(At(3, 4));
			EngineHost.Run(1.5f);
			// The six column pieces score like a group of six, 5 x 25 x 6 = 750, and the board
			// goes from 36 pieces to 30.
			Assert.Equal(750f, InGameGUIManager.instance.actualScore);	// the column's 6 pieces only
			Assert.Equal(30, CandyManager.instance.GetRemainingCandy());

			Tap(g0);
			Player.Program.TapObject("btnMagicCandy");
			Tap(At(5, 1));	// a lone piece
			EngineHost.Run(1f);
			// Only the tapped piece goes, 30 to 29; the grape pair stays where it was.
			Assert.Equal(29, CandyManager.instance.GetRemainingCandy());
			Assert.Same(g0, At(0, 0));
			Assert.Same(g1, At(0, 1));
			Assert.False(g0.bSelected || g1.bSelected);
		}

		[Fact]
		public void AClearOfThirtyOrMorePiecesFinishesAndFreesTheBoard()
		{
			Level(2);
			Play();
			Paint("gggggg", "gggggg", "gggggb", "gggggb", "ggggga", "ggggga");
			Candy left = At(0, 5);
			Tap(At(0, 0));
			Tap(At(0, 0));	// 32 pieces, 0.08 s apart
			// 32 x 0.08 s is about 2.6 s, inside the 4 s run.
			EngineHost.Run(4f);
			// 36 - 32 = 4 pieces are left, with column 5 closing into column 0.
			Assert.Equal(4, CandyManager.instance.GetRemainingCandy());
			Assert.Same(left, At(0, 0));
			Assert.False(LevelBehaviors.bShowingExplosion);
		}

		[Fact]
		public void TheWinRuleOfEachGameTypeNeedsTheTargetScoreAndItsOwnGoal()
		{
			Level(2);	// target 2950, 36 pieces on the board
			Play();
			InGameSummaryMenu menu = Find<InGameSummaryMenu>();
			GameLevel level = GlobalVariables.gameLevel;
			// Each call rewrites the level's type, goals, counters and score, then reruns
			// Initialise; curLevel is set back to 2 every time, so each case is judged on level
			// 2's targets.
			System.Func<GameType, int, int, int, int, bool> won = (type, score, candyToRemain, chocs, jelly) =>
			{
				level.gameType = type;
				level.CandyToRemain = candyToRemain;
				LevelBehaviors.instance.ChocolatesLeft = chocs;
				LevelBehaviors.instance.JellyLeft = jelly;
				InGameGUIManager.instance.actualScore = score;
				GlobalVariables.curLevel = 2;
				menu.Initialise();
				return LevelBehaviors.bLevelWon;
			};
			Assert.False(won(GameType.TargetScore, 2949, 0, 0, 0));
			Assert.True(won(GameType.TargetScore, 2950, 0, 0, 0));
			Assert.True(won(GameType.TargetMove, 2950, 0, 5, 5));
			// TargetBlocks needs no more pieces on the board than CandyToRemain: 36 left passes
			// with 36 and fails with 35.
			Assert.True(won(GameType.TargetBlocks, 2950, 36, 0, 0));
			Assert.False(won(GameType.TargetBlocks, 2950, 35, 0, 0));
			// Only the score fails here, one short of 2950.
			Assert.False(won(GameType.TargetBlocksAndTime, 2949, 36, 0, 0));
			// Chocolate goals need 0 chocolates left and ignore jelly; the jelly goals below work
			// the other way round.
			Assert.True(won(GameType.TargetChocolates, 2950, 0, 0, 1));
			Assert.False(won(GameType.TargetChocolatesAndMoves, 2950, 0, 1, 0));
			Assert.True(won(GameType.TargetJelly, 2950, 0, 1, 0));
			Assert.False(won(GameType.TargetJellyAndTime, 2950, 0, 0, 1));
			InGameGUIManager.instance.bonusScore = 500;	// the block bonus counts
			// 2450 + the 500 bonus reaches the 2950 target.
			Assert.True(won(GameType.TargetScore, 2450, 0, 0, 0));
		}

		[Fact]
		public void StarsAndCoinsFollowTheScoreFirstWinReplayAndLossRules()
		{
			Level(2);	// 2950 / 3850 / 5350, reward 22
			Play();
			InGameSummaryMenu menu = Find<InGameSummaryMenu>();
			// (score, stars saved, best score saved, coins after)
			int[][] steps =
			{
				new[] { 2950, 1, 2950, 11 },	// first win, 1 star: x 0.5
				new[] { 5350, 3, 5350, 61 },	// replay with more stars: 50
				new[] { 3850, 3, 5350, 91 },	// replay, no new star: 30; stars and best score never go down
				new[] { 2949, 3, 5350, 93 },	// loss: a tenth
			};
			foreach (int[] s in steps)
			{
				// Reset on each step so every Initialise scores level 2.
				GlobalVariables.curLevel = 2;
				InGameGUIManager.instance.actualScore = s[0];
				menu.Initialise();
				// Stars follow 2950 / 3850 / 5350: 2950 gives 1 star and 5350 gives 3.
				Assert.Equal(s[1], PlayerProfile.GetLevelStars(2));
				Assert.Equal(s[2], PlayerProfile.GetLevelScores(2));
				Assert.Equal(s[3], PlayerProfile.Coins);
				// The first win unlocked level 3; the replays and the loss leave it there.
				Assert.Equal(3, PlayerProfile.CurLevel);
				Assert.Equal(5, PlayerProfile.Lifes);	// never above the maximum
			}

			// Setting CurLevel back to 2 makes the next win count as a first win again.
			PlayerProfile.CurLevel = 2;
			GlobalVariables.curLevel = 2;
			InGameGUIManager.instance.actualScore = 3850;
			menu.Initialise();
			Assert.Equal(93 + 33, PlayerProfile.Coins);	// first win, 2 stars: x 1.5

			Find<SummaryBox>().SendMessage("OnRestart");	// Restart after a win replays the same level
			EngineHost.Run(1f);
			Assert.Equal(2, GlobalVariables.curLevel);
			// Level index 2 shows as "3".
			Assert.Equal("3", Find<BriefingBox>().Txt_LevelNum.text);
		}

		[Fact]
		public void TheSummaryMenuClosesWhileItIsTheCurrentMenu()
		{
			Level(2);
			Play();
			InGameGUIManager.instance.ShowSummaryMenu();
			EngineHost.Run(1f);
			Assert.Equal(EMenu.SummaryMenu, InGameMenuSystem.instance.currentMenu);
			// Destroying the menu while it is the current menu is expected to remove the
			// SummaryBox as well.
			Find<InGameSummaryMenu>().Destroy();
			EngineHost.Run(1f);
			Assert.Null(Find<SummaryBox>());
		}

		[Fact]
		public void PauseRestartSpendsALifeOnTheCurrentLevelIsFreeOnAReplayAndWithoutLivesShowsTheBox()
		{
			// (lives, highest unlocked level, lives after, reloaded) for level 3
			foreach (int[] c in new[] { new[] { 3, 3, 2, 1 }, new[] { 0, 5, 0, 1 }, new[] { 0, 3, 0, 0 } })
			{
				Level(3, lives: c[0], profileLevel: c[1]);
				Play();
				// Kept from before the restart; a reload destroys it, and Unity's overloaded ==
				// then reports it as null.
				GridManager grid = GridManager.instance;
				Player.Program.TapObject("btnPause");
				EngineHost.Run(1f);
				TapScreen(0.25f, 0.5f);	// restart
				// Case by case: 3 lives on the current level drop to 2 and the level reloads; on a
				// replay (level 5 unlocked), 0 lives still reload it for free; with 0 lives on the
				// current level nothing is spent, the message box shows and the game stays paused.
				Assert.Equal(c[2], PlayerProfile.Lifes);
				EngineHost.Run(1f);
				Assert.Equal(c[3] == 1, grid == null);
				Assert.Equal(c[3] == 0, Find<MessageBox>() != null);
				Assert.Equal(c[3] == 0, GlobalVariables.bGamePaused);	// the reloaded level can pause again
			}
		}
		#endregion
	}
}
