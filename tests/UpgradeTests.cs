/*
 * Opens the upgrade screens as a player would, by starting, choosing a level on the map and
 * tapping upgrade, and then checks prices, locks, ranks and purchases. OpenUpgrade seeds the
 * reached level and tutorial flags before the taps, and Buy taps an item and confirms in its
 * InfoProduct popup. The waits give scene loads and popups time to finish before the next tap or
 * assert. Purchases are checked through GameConstan totals, PlayerPrefs rank keys and GameSetting
 * values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// The upgrade screens (scenes 4 and 5), reached from the level panel on the map.
public class UpgradeTests : GameTest
{
	static string Text(string path) { return Player.Find(path).GetComponent<Text>().text; }
	static bool Shown(string path) { return Player.Find(path).activeInHierarchy; }

	// A player who has reached this level (and done the upgrade tutorial unless told otherwise) opens its upgrades.
	static void OpenUpgrade(int level, bool tutorialDone = true)
	{
		// Max keeps a higher level already stored, such as the 12 set before opening level 9.
		PlayerPrefs.SetInt("Levels", System.Math.Max(level, PlayerPrefs.GetInt("Levels")));
		PlayerPrefs.SetInt("TutorialMap1", 1);
		if (tutorialDone)
			PlayerPrefs.SetInt("TutorialUpgrade", 1);
		Player.Tap("btnPlay");
		Player.Wait(3.5f);
		Player.Tap("Level" + level);
		Player.Wait(1f);
		// Without the tutorial flag, the tutorial's own step button is the way in.
		Player.Tap(tutorialDone ? "LevelScreen/buttonUpgrade" : "Step4/btnUpgrade");
		Player.Wait(3.5f);
	}

	static void Buy(string item)
	{
		Player.Tap(item);
		Player.Wait(0.5f);
		Player.Tap("InfoProduct/btnUpgrade");
		Player.Wait(1f);
	}

	[Fact]
	public void UpgradeOpensTheFirstRestaurantsItemsWithLevelPriceAndLock()
	{
		OpenUpgrade(5);
		Assert.Equal(4, Engine.SceneIndex);
		Assert.True(Shown("Round_Pan/Lv1"));
		Assert.False(Shown("Round_Pan/Lv2"));
		// At level 5 the round pan's first rank is free, and the square pan shows a 400 price but
		// is still locked.
		Assert.Equal("Free", Text("Round_Pan/objPrice/txtPrice"));
		Assert.Equal("400", Text("Dish_Bugger/objPrice/txtPrice"));
		Assert.False(Shown("Dish_Bugger/iconLock"));
		Assert.Equal("400", Text("Square_Pan/objPrice/txtPrice"));
		Assert.True(Shown("Square_Pan/iconLock"));
	}

	[Fact]
	public void LevelsFromThirtyOneOpenTheSecondRestaurantsItems()
	{
		OpenUpgrade(35);
		Assert.Equal(5, Engine.SceneIndex);
		Assert.Equal("800", Text("Pan_Burrito/objPrice/txtPrice"));
		Assert.False(Shown("Pan_Burrito/iconLock"));
		Assert.Equal("580", Text("Taco/objPrice/txtPrice"));
		Assert.True(Shown("Taco/iconLock"));
	}

	[Fact]
	public void UpgradeBuysTheNextRankSavesItAndChangesPlay()
	{
		GameConstan.AddCoin(1000);
		OpenUpgrade(7);
		Player.Tap("Square_Pan");
		Player.Wait(0.5f);
		Assert.Equal("Hotdog Pan", Text("InfoProduct/nameItem"));
		// The popup shows the current and next rank, then the cook times 7 and 6, which matches
		// TimeSausage after the purchase.
		Assert.Equal(new[] { "1", "2", "7", "6" }, new[] { Text("InfoProduct/txt1"), Text("InfoProduct/txt2"), Text("InfoProduct/txt3"), Text("InfoProduct/txt4") });
		Player.Tap("InfoProduct/btnUpgrade");
		Player.Wait(1f);
		Assert.False(Shown("InfoProduct"));
		// The 400 price leaves 600 of the 1000 coins.
		Assert.Equal(600, GameConstan.GetCoin());
		Assert.Equal("600", Text("TopBar/Coins/txtCoins"));
		Assert.Equal(2, PlayerPrefs.GetInt("Pan2"));
		Assert.Equal(2, GameSetting.Square_Pan_Num);
		Assert.Equal(6, GameSetting.TimeSausage);
		Assert.True(Shown("Square_Pan/Lv2"));
		// The next rank costs 1200 coins plus 5 gems, and the plain price tag is greyed out.
		Assert.Equal("1200", Text("Square_Pan/objPriceAll/txtPriceCoin"));
		Assert.Equal("5", Text("Square_Pan/objPriceAll/txtPriceGem"));
		Assert.Equal("disable", Player.Find("Square_Pan/objPrice").GetComponent<Image>().sprite.name);
		Buy("Burger");
		Assert.Equal(2, PlayerPrefs.GetInt("BurgerUp"));
		Assert.Equal(2, GameSetting.BurgerUp);
		// The burger rank costs 230: 600 − 370.
		Assert.Equal(370, GameConstan.GetCoin());
	}

	[Fact]
	public void SecondRestaurantBuysWithGemsUpToLevelThreeThenStops()
	{
		// The two burrito-pan ranks spend exactly 3200 coins and 5 gems, and rank 3 is the last.
		GameConstan.AddCoin(3200);
		GameConstan.AddGem(5);
		OpenUpgrade(43);
		Buy("Pan_Burrito");
		Assert.Equal(2, PlayerPrefs.GetInt("Pan1Up"));
		Assert.Equal(6, GameSetting.TimeBurrito);
		Buy("Pan_Burrito");
		Assert.Equal(3, PlayerPrefs.GetInt("Pan1Up"));
		Assert.Equal(5, PlayerPrefs.GetInt("TimeBurrito"));
		Assert.Equal(0, GameConstan.GetCoin());
		Assert.Equal(0, GameConstan.GetGem());
		Assert.True(Shown("Pan_Burrito/Max"));
		Assert.False(Shown("Pan_Burrito/objPrice") || Shown("Pan_Burrito/objPriceAll"));
		Player.Tap("Pan_Burrito");
		// At the top rank, tapping the item no longer opens the popup.
		Assert.False(Shown("InfoProduct"));
	}

	[Fact]
	public void ShortOfGemsOrCoinsAnItemOpensTheMatchingShop()
	{
		GameConstan.AddCoin(1300);
		OpenUpgrade(13);
		// Rank 2 of the round pan costs 400 of the 1300 coins, leaving 900. Its next rank needs
		// gems the player lacks, so the gem shop opens.
		Buy("Round_Pan");
		Player.Tap("Round_Pan");
		Assert.False(Shown("InfoProduct"));
		Assert.True(Shown("GemScreen(Clone)"));
		Buy("Square_Pan");
		Player.Tap("Round_Pan");
		Assert.False(Shown("InfoProduct"));
		Assert.True(Shown("CoinScreen(Clone)"));
		Assert.Equal(900, GameConstan.GetCoin());
		Assert.Equal(2, PlayerPrefs.GetInt("Pan1"));
	}

	[Fact]
	public void SecondRestaurantItemsKeepTheirOwnLevels()
	{
		foreach (var key in new[] { "Pan1", "BurgerUp", "HotdogUp", "MeatUp", "CheeseUp" })
			PlayerPrefs.SetInt(key, 3);
		PlayerPrefs.SetInt("TacoUp", 2);
		PlayerPrefs.SetInt("Meat2Up", 2);
		PlayerPrefs.Save();
		// The ranks are saved and the game is restarted, so they are loaded from storage.
		Player.Start(Data);
		OpenUpgrade(40);
		Assert.Equal("620", Text("Burrito/objPrice/txtPrice"));
		Assert.Equal("800", Text("Pan_Burrito/objPrice/txtPrice"));
		Assert.Equal("420", Text("Cheese/objPrice/txtPrice"));
		Assert.Equal("1720", Text("Meat/objPrice/txtPrice"));
		// The first restaurant's Pan1 at rank 3 doesn't carry over, so Pan1Up and BurritoUp stay
		// at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Pan1Up"));
		Assert.Equal(1, PlayerPrefs.GetInt("BurritoUp"));
		Assert.Equal(new[] { 3, 3, 3, 2 }, new[] { GameSetting.HotdogUp, GameSetting.MeatUp, GameSetting.CheeseUp, GameSetting.TacoUp });
		// Opened without a tap, the yogurt's popup shows its own rank 1 and 2 values, not the cheese's.
		Player.Find("Yorgurt").GetComponent<DragProductUpgrade1>().ClickItem();
		Assert.Equal(new[] { "3", "5" }, new[] { Text("InfoProduct/txt1"), Text("InfoProduct/txt2") });
	}

	[Fact]
	public void TheSecondRestaurantsPansStartAtOneWhenOpenedFromTheMap()
	{
		PlayerPrefs.SetInt("TutorialRes2Day1", 1);
		OpenUpgrade(20);
		Buy("Round_Pan");
		Assert.Equal(2, PlayerPrefs.GetInt("Pan1"));
		Player.Tap("btnBack");
		Player.Wait(4f);
		Player.Tap("LevelScreen/btnClose");
		Player.Tap("btnUpgradeRest2");
		Player.Wait(3.5f);
		Assert.Equal(5, Engine.SceneIndex);
		// Buying the first restaurant's pan leaves the second restaurant's pan at rank 1.
		Assert.False(Shown("Pan_Burrito/Lv2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Pan1Up"));
	}

	[Fact]
	public void UpgradeTutorialOnLevelFiveBuysTheFreePan()
	{
		OpenUpgrade(5, false);
		Assert.Equal(4, Engine.SceneIndex);
		Assert.True(TutorialUpgrade.isTutorial);
		Player.Tap("Step1/btnPan");
		Assert.True(Shown("InfoProduct"));
		Player.Tap("Step2/btnLevel");
		Player.Tap("Step3/btnCookTime");
		Player.Tap("Step4/btnUpgrade");
		Player.Wait(1f);
		Assert.Equal(2, PlayerPrefs.GetInt("Pan1"));
		// The free pan upgrade also lowers TimeMeat to 6, and the tutorial flag is saved once it
		// finishes.
		Assert.Equal(6, GameSetting.TimeMeat);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialUpgrade"));
		Assert.False(TutorialUpgrade.isTutorial);
		Assert.False(Shown("TutorialUpgrade"));
	}

	[Fact]
	public void BackToTheMapReopensTheChosenLevelsPanel()
	{
		PlayerPrefs.SetInt("Levels", 12);
		OpenUpgrade(9);
		// Going back returns to the map with level 9's panel open, even though level 12 is the one
		// reached.
		Player.Tap("btnBack");
		Player.Wait(4f);
		Assert.Equal(2, Engine.SceneIndex);
		Assert.True(Shown("LevelScreen"));
		Assert.Equal("LEVEL 9", Text("LevelScreen/txtLevel"));
	}
}
