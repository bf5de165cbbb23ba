/*
 * Opens the store and achievements from the options corner of the menu scene, then checks taps
 * against the profile, the on-screen texts and the engine log. Menu resets the engine and sets the
 * profile before loading the scene. Options then opens a box, and the Tap overloads let 0.5
 * seconds run after each tap. The constructor installs the log hook and puts the static purchase,
 * ad and menu flags into a known state, and Dispose resets the hook and two of those flags.
 * Purchases are answered unpaid unless a test sets BillingNative.PayNextPurchase just before the
 * tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Options -> store and options -> achievements in the composed menu scene, and the achievement tracking.</summary>
	public class StoreTests : IDisposable
	{
		readonly List<string> log = new List<string>();

		public StoreTests()
		{
			EngineHost.LogHook = line => { lock (log) log.Add(line); };
			BillingNative.PayNextPurchase = false;
			GlobalVariables.bAdUnionOn = false;
			GlobalVariables.lastMenu = EMenu.MainMenu;
			GlobalVariables.lastPurchaseType = PurchaseType.None;
		}

		public void Dispose()
		{
			EngineHost.LogHook = null;
			BillingNative.PayNextPurchase = false;
			GlobalVariables.bAdUnionOn = false;
		}

		bool Logged(string text)
		{
			// The same lock as the hook guards the list while it is searched.
			lock (log) return log.Any(l => l.Contains(text));
		}

		/// <summary>The menu scene with this profile; the daily reward is already used up so its box stays away.</summary>
		static void Menu(int coins, int lifes = 5, int curLevel = 0, Action profile = null)
		{
			Harness.Fresh();
			// The callback runs after the reset but before day, coins, lives and level are set.
			// Those four values always override anything it sets.
			if (profile != null)
				profile();
			PlayerProfile.CurDay = 5;
			PlayerProfile.Coins = coins;
			PlayerProfile.Lifes = lifes;
			PlayerProfile.CurLevel = curLevel;
			EngineHost.LoadScene("Menu_Main");
			EngineHost.Frame();
			EngineHost.Run(2f);
		}

		static void Tap(GameObject o)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
			EngineHost.Tap(new Vector2(p.x, p.y));
			EngineHost.Run(0.5f);
		}

		static void Tap(string name)
		{
			Program.TapObject(name);
			EngineHost.Run(0.5f);
		}

		/// <summary>Opens the options corner and taps its round button at that spawn point.</summary>
		static void Options(string spawnPoint)
		{
			Tap("btnCorner(Clone)");
			// Each options button is the first child of its named spawn point under the options
			// box.
			Tap(OptionsBox.instance.transform.Find("SpawnPoints/" + spawnPoint).GetChild(0).gameObject);
			EngineHost.Run(1.5f);
		}

		static StoreBox Store()
		{
			return (StoreBox)UnityEngine.Object.FindObjectOfType(typeof(StoreBox));
		}

		static StoreItemBox ItemBox()
		{
			return (StoreItemBox)UnityEngine.Object.FindObjectOfType(typeof(StoreItemBox));
		}

		static string Amount(QuadButton button)
		{
			return button.GetComponent<StoreItem>().txtAmount.text;
		}

		/// <summary>The screen shows this text on an object of this name.</summary>
		static bool Shows(string name, string text)
		{
			// Matches the object name exactly and requires the line to end with ": " plus the
			// text. For example, Shows("Txt_Cost", "300") matches a line ending ": 300" but not
			// one ending ": 3000".
			return Program.Describe().Split('\n').Any(l => l.StartsWith("text " + name + " ") && l.TrimEnd().EndsWith(": " + text));
		}

		[Fact]
		public void StoreFromOptionsShowsCoinsAndOwnedCountsAndBuyingABombTakesItsPriceAndAddsOne()
		{
			Menu(500, lifes: 2, profile: () =>
			{
				PlayerProfile.PowerupsHCAmount = 1;
				PlayerProfile.PowerupsVCAmount = 2;
				PlayerProfile.PowerupsBombsAmount = 3;
				PlayerProfile.PowerupsMasterBombsAmount = 4;
				PlayerProfile.PowerupsMagicCandyAmount = 6;
			});
			Options("Store");

			StoreBox store = Store();
			Assert.True(Shows("Txt_Coins", "500"));
			// The last value is the life count shown on the buy-life button, which equals the 2
			// lives set above.
			Assert.Equal(new[] { "1", "2", "3", "4", "6", "2" }, new[] { store.btnHorizontalClear, store.btnVerticalClear, store.btnBomb,
				store.btnMasterBomb, store.btnMagicCandy, store.btnBuyLife }.Select(Amount));

			Tap("btnBomb");
			Assert.True(Shows("Txt_Desc", "Bomb: pops the candies around it."));
			Assert.True(Shows("Txt_Cost", "300"));
			Tap("Buy");

			// A bomb costs 300, so 500 coins leave 200. The item box closes after buying.
			Assert.Equal(200, PlayerProfile.Coins);
			Assert.Equal(4, PlayerProfile.PowerupsBombsAmount);
			Assert.True(ItemBox() == null);
			Assert.True(Shows("Txt_Coins", "200"));
			Assert.Equal("4", Amount(store.btnBomb));
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void EachPowerUpBoxPricesItsOwnTypeAndPlusMinusSetTheQuantityNeverBelowOne()
		{
			Menu(0);
			Options("Store");
			var expected = new[] { Tuple.Create("btnHorizontalClear", PowerupsType.HorizontalClear, "Horizontal Clear"),
				Tuple.Create("btnVerticalClear", PowerupsType.VerticalClear, "Vertical Clear"), Tuple.Create("btnBomb", PowerupsType.Bomb, "Bomb"),
				Tuple.Create("btnMasterBomb", PowerupsType.MasterBomb, "Master Bomb"), Tuple.Create("btnMagicCandy", PowerupsType.MagicCandy, "Magic Candy") };
			foreach (var item in expected)
			{
				Tap(item.Item1);
				// Each price is read from candyPrices at the power-up type's enum value.
				int price = CP_Utility.candyPrices[(int)item.Item2];
				Assert.True(Shows("Txt_Cost", price.ToString()), item.Item1);
				Assert.True(Shows("Txt_Desc", Localisation.instance.GetText("ID_Desc_" + item.Item2)), item.Item1);
				Assert.StartsWith(item.Item3 + ":", ItemBox().txtDesc.text);
				Tap("btnClose");
				Assert.True(ItemBox() == null);
			}

			Tap("btnMasterBomb");
			Tap("+");
			Tap("+");
			Assert.True(Shows("Txt_Amount", "3"));
			// At 500 per master bomb, a quantity of 3 costs 1500. Three minus taps from 3 stop at
			// 1, which costs 500.
			Assert.True(Shows("Txt_Cost", "1500"));
			Tap("-");
			Tap("-");
			Tap("-");
			Assert.True(Shows("Txt_Amount", "1"));
			Assert.True(Shows("Txt_Cost", "500"));
		}

		[Fact]
		public void TooFewCoinsShowTheBoxMessageAndTakeNothingAndItsStoreButtonClosesTheMessage()
		{
			Menu(400);
			Options("Store");
			Tap("btnMagicCandy");
			// The plus tap raises the quantity to 2, which costs more than the 400 coins held.
			Tap("+");
			Tap("Buy");

			Assert.True(Shows("Txt_Title", "Oops"));
			Assert.True(Shows("Txt_Description", Localisation.instance.GetText("ID_NotEnoughtCoins")));
			Assert.Equal(400, PlayerProfile.Coins);
			Assert.Equal(0, PlayerProfile.PowerupsMagicCandyAmount);

			Tap("Store");
			EngineHost.Run(1f);
			Assert.True(UnityEngine.Object.FindObjectOfType(typeof(MessageBox)) == null);
			Assert.False(ItemBox() == null);
			// The Store button closes only the message. The item box stays open and keeps its
			// quantity of 2.
			Assert.True(Shows("Txt_Amount", "2"));
		}

		[Fact]
		public void BuyLifeAddsALifeForItsPriceUntilLivesAreFullAndThenTakesNothing()
		{
			// Starting one life short, the first purchase fills the lives. The second takes no
			// coins and shows no message.
			Menu(1000, lifes: PlayerProfile.MaxLifes - 1);
			Options("Store");

			Tap("btnBuyLife");
			Assert.Equal(PlayerProfile.MaxLifes, PlayerProfile.Lifes);
			Assert.Equal(1000 - CP_Utility.buyLifePrice, PlayerProfile.Coins);
			Assert.Equal(PlayerProfile.MaxLifes.ToString(), Amount(Store().btnBuyLife));

			Tap("btnBuyLife");
			Assert.Equal(PlayerProfile.MaxLifes, PlayerProfile.Lifes);
			Assert.Equal(1000 - CP_Utility.buyLifePrice, PlayerProfile.Coins);
			Assert.True(UnityEngine.Object.FindObjectOfType(typeof(MessageBox)) == null);
		}

		[Fact]
		public void RemoveAdsTakesItsPriceOnceAndTheBannerIsNotShownFromThenOn()
		{
			GlobalVariables.bAdUnionOn = true;
			// With twice the price in coins, exactly one price must remain after the two taps,
			// which shows the second tap charged nothing.
			Menu(2 * CP_Utility.removeAdsPrice);
			Assert.True(Logged("Showing Banner ads"));
			Options("Store");

			Tap("btnRemoveAds");
			Tap("btnRemoveAds");
			Assert.True(PlayerProfile.HideAds);
			Assert.Equal(CP_Utility.removeAdsPrice, PlayerProfile.Coins);

			// The log is cleared before reloading, so only the new scene's banner lines are
			// checked.
			lock (log) log.Clear();
			Application.LoadLevel("Menu_Main");
			EngineHost.Run(1f);
			Assert.True(Logged("Trying to show banner ads"));
			Assert.False(Logged("Showing Banner ads"));
		}

		[Fact]
		public void ACoinPackAnsweredUnpaidShowsTheFailureMessageAndAddsNoCoins()
		{
			Menu(100);
			Options("Store");
			Tap("btnSmallCoinsPack");
			EngineHost.Run(0.5f);

			Assert.True(Logged("BillingNative: purchase cp_coins_small_pack"));
			Assert.True(Shows("Txt_Title", "Error!"));
			Assert.True(Shows("Txt_Description", "Error while purchasing item."));
			Assert.Equal(100, PlayerProfile.Coins);
			// After the failure, the busy indicator's blocking collider must be off again.
			Assert.False(BusyIndicatorBox.instance.TopLayer.collider.enabled);
		}

		[Fact]
		public void EachCoinPackPaidByATestAddsItsCoinsAndTheStoreShowsThem()
		{
			Menu(100);
			Options("Store");
			int coins = 100;
			// Coins accumulate from 100: 2100 after the small pack, 7100 after the medium pack and
			// 17100 after the large pack. The pay flag is set again before each pack.
			foreach (var pack in new[] { Tuple.Create("btnSmallCoinsPack", "cp_coins_small_pack", 2000),
				Tuple.Create("btnMediumCoinsPack", "cp_coins_medium_pack", 5000), Tuple.Create("btnLargeCoinsPack", "cp_coins_large_pack", 10000) })
			{
				BillingNative.PayNextPurchase = true;
				Tap(pack.Item1);
				EngineHost.Run(0.5f);
				coins += pack.Item3;
				Assert.True(Logged("BillingNative: purchase " + pack.Item2));
				Assert.Equal(coins, PlayerProfile.Coins);
				Assert.True(Shows("Txt_Title", "Congratulations!"));
				Assert.True(Shows("Txt_Coins", coins.ToString()));
				Tap("OK");
				EngineHost.Run(1f);
			}
		}

		[Fact]
		public void ReachingAMilestoneUnlocksItsAchievementOnceWithThePopupAndTheScreenShowsIt()
		{
			Menu(0, curLevel: 1);
			// About three seconds after the menu loads, the first-level achievement is unlocked
			// and its popup is shown.
			EngineHost.Run(3.2f);
			Assert.True(PlayerProfile.IsAchievementUnlocked(AchievementType.CandyLearner));
			Assert.True(Shows("Txt_AchievementName", "Candy Learner"));
			Assert.True(Shows("Txt_AchievementUnlocked", "Achievement unlocked!"));

			// Eight more seconds let the popup go away. The power-up milestone stays locked at
			// level 1.
			EngineHost.Run(8f);
			Assert.False(Shows("Txt_AchievementName", "Candy Learner"));
			Assert.False(PlayerProfile.IsAchievementUnlocked(AchievementType.PowerupsLearner));

			Options("Achievement");
			EngineHost.Run(1f);
			AchievementItem[] items = UnityEngine.Object.FindObjectsOfType(typeof(AchievementItem)).Cast<AchievementItem>().ToArray();
			Assert.Equal((int)AchievementType.Max, items.Count());
			AchievementItem learner = items.Single(i => i.txtName.text == "Candy Learner");
			Assert.Equal("Complete your first level.", learner.txtDescription.text);
			Assert.False(learner.Icon_Locked.activeSelf);
			Assert.True(items.Single(i => i.txtName.text == "Power-up Learner").Icon_Locked.activeSelf);
			Assert.True(Shows("Txt_Name", "Candy Learner"));
			Assert.False(Shows("Txt_Name", "Master Bomber"));
			// Drags the list up to reach the later items and then back down to reach the first
			// ones.
			Program.Command("drag 0.5 0.9 0.5 0.2");
			EngineHost.Run(2f);
			Assert.True(Shows("Txt_Name", "Master Bomber"));
			Program.Command("drag 0.5 0.2 0.5 0.9");
			EngineHost.Run(2f);
			Assert.True(Shows("Txt_Name", "Candy Popper"));
			Assert.False(Logged("Exception"));
		}

		[Fact]
		public void LevelMilestonesUnlockOnePerPassLowestFirst()
		{
			// At level 50 all seven level milestones are due, yet each pass of about five seconds
			// unlocks only the next lowest one.
			Menu(0, curLevel: 50);
			EngineHost.Run(3.2f);
			AchievementType[] order = { AchievementType.CandyLearner, AchievementType.PowerupsLearner, AchievementType.CandyPopper,
				AchievementType.FirstHouseTravelled, AchievementType.HalfEpisodesCompleted, AchievementType.Traveller, AchievementType.FullEpisodesCompleted };
			for (int pass = 1; pass <= order.Length; pass++)
			{
				Assert.Equal(order.Take(pass), order.Where(PlayerProfile.IsAchievementUnlocked));
				EngineHost.Run(5f);
			}
		}

		[Fact]
		public void UsingAPowerUpUnlocksItsAchievementOnce()
		{
			Harness.Scene("Game");
			PlayerProfile.PowerupsBombsAmount = 2;
			// UseBomb only queues the achievement check. The Frame call processes it.
			PowerupsBox.instance.UseBomb();
			Assert.Equal(1, AchievementsManager.instance.AchievementUpdateList.Count);
			EngineHost.Frame();
			Assert.True(PlayerProfile.IsAchievementUnlocked(AchievementType.Bomber));
			Assert.Equal("Bomber", AchievementUtility.instance.Txt_AchievementName.text);

			// The second use queues nothing because Bomber is already unlocked, and it spends the
			// last of the two bombs.
			PowerupsBox.instance.UseBomb();
			Assert.Empty(AchievementsManager.instance.AchievementUpdateList);
			Assert.Equal(0, PlayerProfile.PowerupsBombsAmount);
		}
	}
}
