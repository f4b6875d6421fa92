/*
 * Plays map-screen scenarios end to end: each fact seeds PlayerPrefs, GameConstan values or the
 * database, opens the map with Fresh.ToMap, acts through Player taps and waits, then checks level
 * buttons, sprite names, texts, GameSetting values, scene indexes and stored prefs. Because the
 * constructor runs Fresh.Start(Data) first, whatever a fact sets before Fresh.ToMap is in place
 * when the map loads.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so this start runs once before every test.
	/// </summary>
	public MapTests()
	{
		Fresh.Start(Data);
	}

	static DragSelectLevel Level(int id)
	{
		return Player.Find("Grid/Level" + id).GetComponent<DragSelectLevel>();
	}

	static string Sprite(string path)
	{
		return Player.Find(path).GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void TheMapShowsSavedLevelsStarsAndCountersScrolledToTheNewest()
	{
		PlayerPrefs.SetInt("Levels", 12);
		PlayerPrefs.SetInt("numberStar1", 3);
		PlayerPrefs.SetInt("numberStar11", 2);
		PlayerPrefs.SetInt("PlayerHeart", 2);
		GameConstan.AddCoin(250);
		GameConstan.AddGem(7);
		GameConstan.setNumberMission(4);
		Fresh.ToMap();

		Assert.True(Level(12).unlock);
		Assert.True(Player.Find("Level12/textUnlock").activeSelf);
		Assert.False(Level(13).unlock);
		Assert.True(Player.Find("Level13/textLock").activeSelf);
		Assert.Equal("MapScreen/level-lock", Level(13).imageButton.sprite.name);
		// numberStar1 = 3 and numberStar11 = 2 pick the star sprites; level 12 has no saved stars
		// and shows 0star.
		Assert.Equal("MapScreen/3star", Level(1).star.sprite.name);
		Assert.Equal("MapScreen/2star", Level(11).star.sprite.name);
		Assert.Equal("MapScreen/0star", Level(12).star.sprite.name);
		// The expected Grid x is 2085 minus Level12's local x minus 500, so a level at x 1000
		// would put the grid at 585.
		Assert.Equal(2085 - Level(12).transform.localPosition.x - 500, Player.Find("Map/Grid").transform.localPosition.x);
		Assert.Equal("250", Fresh.Text("txtCoins"));
		Assert.Equal("7", Fresh.Text("txtGems"));
		Assert.Equal("heart_on", Sprite("Hearts/heart2"));
		Assert.Equal("heart_off", Sprite("Hearts/heart3"));
		Assert.Equal("heart_ice", Sprite("Hearts/heart4"));
		Assert.Equal("4", Fresh.Text("txtMission"));
	}

	[Fact]
	public void ANewlyOpenedLevelGetsAStarMarkerExceptLevelTwo()
	{
		PlayerPrefs.SetInt("Levels", 4);
		PlayerPrefsX.SetBool("openNewLevel", true);
		Fresh.ToMap();
		// The marker is expected as the fourth child of Level4, and showing it resets openNewLevel
		// to false.
		Assert.Equal("starUpgrade(Clone)", Level(4).transform.GetChild(3).name);
		Assert.False(PlayerPrefsX.GetBool("openNewLevel", true));

		PlayerPrefs.SetInt("Levels", 2);
		PlayerPrefsX.SetBool("openNewLevel", true);
		// Loads scene 2 directly, the scene that holds the Grid, to try the same flag at level 2.
		Engine.LoadScene(2);
		Player.Wait(0.1f);
		// Level 2 must keep three children, whereas level 4 gained a marker at index 3.
		Assert.Equal(3, Level(2).transform.childCount);
	}

	[Fact]
	public void AnUnlockedLevelOpensItsPanelAndPlayLeavesForItsRestaurant()
	{
		PlayerPrefs.SetInt("numberStar1", 2);
		Fresh.ToMap();
		// No Levels pref is set, so only level 1 is expected to open; tapping Level2 leaves
		// LevelScreen inactive.
		Player.Tap("Grid/Level2");
		Assert.False(Player.Find("LevelScreen").activeSelf);

		Player.Tap("Grid/Level1");
		Player.Wait(1.5f);
		Assert.Equal("LEVEL 1", Fresh.Text("LevelScreen/txtLevel"));
		// numberStar1 = 2 gives two filled stars and one star0.
		Assert.Equal(new[] { "Star/star", "Star/star", "Star/star0" }, new[] { Sprite("star1"), Sprite("star2"), Sprite("star3") });
		Assert.Equal(0f, Player.Find("LevelScreen").transform.localPosition.x);
		Assert.Equal(1, GameSetting.Num_Levels);
		Assert.Equal(3, GameSetting.CUS_NUM);
		Assert.Equal(1, GameSetting.isFinish);
		Assert.Equal(15, GameSetting.STAR1);
		Assert.Equal(8, GameSetting.FoodID3);
		Assert.Equal(new[] { 6.9f, 9.9f }, GameSetting.ListTimeCusRandom);
		Assert.True(Player.Find("LevelScreen/NotFire/imageLock").activeSelf);

		Player.Tap("LevelScreen/btnPlay");
		// The scene switch falls between 2.9 and 3.1 seconds after Play: still scene 2 at 2.9,
		// scene 3 after 0.2 more.
		Player.Wait(2.9f);
		Assert.Equal(2, Engine.SceneIndex);
		Player.Wait(0.2f);
		Assert.Equal(3, Engine.SceneIndex);
	}

	[Fact]
	public void ARestaurantIsMarkedFullyUpgradedOnlyWhenAllItsItemsAreAtThree()
	{
		PlayerPrefs.SetInt("Levels", 31);
		PlayerPrefs.SetInt("TutorialUpgrade", 1);
		PlayerPrefs.SetInt("Pan1", 3);
		PlayerPrefs.SetInt("Pan1Up", 3);
		Fresh.ToMap();
		Player.Tap("Grid/Level6");
		// Pan1 and Pan1Up at 3 alone are not enough, so no UpgradeAllRestaurant1 key is written;
		// the same holds for level 31's restaurant.
		Assert.True(Player.Find("textUpgrade").activeSelf);
		Assert.False(PlayerPrefs.HasKey("UpgradeAllRestaurant1"));
		Player.Tap("LevelScreen/btnClose");
		Player.Wait(0.5f);
		Player.Tap("Grid/Level31");
		Assert.False(PlayerPrefs.HasKey("UpgradeAllRestaurant2"));
	}

	[Fact]
	public void LevelsOfTheSecondRestaurantPlayInSceneSix()
	{
		PlayerPrefs.SetInt("Levels", 31);
		Fresh.ToMap();
		Player.Tap("Grid/Level31");
		Player.Tap("LevelScreen/btnPlay");
		Player.Wait(3.1f);
		Assert.Equal(6, Engine.SceneIndex);
	}

	[Fact]
	public void BoostSlotsOpenAtLevelsSixTenAndFifteen()
	{
		PlayerPrefs.SetInt("Levels", 10);
		PlayerPrefs.SetInt("TutorialMap1", 1);
		Fresh.ToMap();
		// With Levels at 10, boost slots 1 and 2 get their startBoost keys, and slot 3, due at 15,
		// does not.
		Assert.True(PlayerPrefs.HasKey("startBoost1"));
		Assert.True(PlayerPrefs.HasKey("startBoost2"));
		Assert.False(PlayerPrefs.HasKey("startBoost3"));
		Player.Tap("Grid/Level10");
		Assert.False(Player.Find("LevelScreen/NotFire/imageLock").activeSelf);
		Assert.Equal("x3", Fresh.Text("LevelScreen/NotFire/UsedBoost/numberText"));
		Assert.True(Player.Find("LevelScreen/FastCook/imageLock").activeSelf);
	}

	[Fact]
	public void AHeartComesBackEachIntervalFromTheDatabaseAndTheCountdownShows()
	{
		// The constructor already ran Fresh.Start, so it runs again after TIME_HEART is changed
		// for the new interval to take effect.
		Fresh.Sql(Data, "update SingleParams set TIME_HEART = 1");
		Fresh.Start(Data);
		TimerHeart.Sub_1Heart();
		Fresh.ToMap();
		Assert.Equal(2, GameConstan.GetHeart());
		Assert.Equal("00:56", Fresh.Text("txtTimeHeart"));
		// Waiting 57 seconds passes the remaining 56-second countdown, so the third heart returns
		// and the label reads Full.
		Player.Wait(57);
		Assert.Equal(3, GameConstan.GetHeart());
		Assert.Equal("heart_on", Sprite("Hearts/heart3"));
		Assert.Equal("Full", Fresh.Text("txtTimeHeart"));
	}

	[Fact]
	public void PauseSchedulesTheHeartNotificationsAndResumeAddsTheHeartsEarnedMeanwhile()
	{
		TimerHeart.Sub_1Heart();
		TimerHeart.Sub_1Heart();
		Fresh.ToMap();
		Player.Pause();
		Assert.Equal(5, NotificationManager.Scheduled.Count);
		Assert.Equal("Lives are full! Come back and cook some delicious food.", NotificationManager.Scheduled[1].Message);
		Assert.InRange(NotificationManager.Scheduled[1].Delay.TotalSeconds, 3590, 3600);

		// Backdating disAbleTimeHeart by 40 minutes makes Resume count that time away: the count
		// must be 2 after two hearts were taken, and the countdown must show 19 minutes and some
		// seconds.
		PlayerPrefs.SetString("disAbleTimeHeart", DateTime.Now.AddMinutes(-40).ToString());
		Player.Resume();
		Assert.Equal(2, GameConstan.GetHeart());
		Assert.Empty(NotificationManager.Scheduled);
		Assert.StartsWith("19:", Fresh.Text("txtTimeHeart"));
	}

	[Fact]
	public void TheFirstRunTutorialLeadsToLevelOneAndItsPlay()
	{
		Fresh.ToMap();
		Assert.True(Player.Find("TutorialMap(Clone)/Step0").activeSelf);
		Player.Tap("Step0/btnNext");
		Assert.False(Player.Find("Step0").activeSelf);
		Player.Tap("Step1/Level1");
		Assert.Equal("LEVEL 1", Fresh.Text("LevelScreen/txtLevel"));
		Player.Wait(1);
		Assert.True(Player.Find("TutorialMap(Clone)/Step3").activeSelf);
		Player.Tap("Step3/btnPlay");
		Assert.True(PlayerPrefs.HasKey("TutorialMap1"));
		Player.Wait(3.1f);
		Assert.Equal(3, Engine.SceneIndex);
	}

	[Fact]
	public void TheSecondTutorialWaitsForLevelTwoAndNoTutorialShowsOnceAllAreDone()
	{
		PlayerPrefs.SetInt("Levels", 2);
		PlayerPrefs.SetInt("TutorialMap1", 1);
		Fresh.ToMap();
		Player.Tap("Step2/Level2");
		Assert.True(PlayerPrefs.HasKey("TutorialMap2"));
		Assert.False(Player.Find("TutorialMap(Clone)").activeSelf);
		Assert.Equal("LEVEL 2", Fresh.Text("LevelScreen/txtLevel"));

		PlayerPrefs.SetInt("TutorialSubHeart", 1);
		PlayerPrefs.SetInt("TutorialBoost3", 1);
		Engine.LoadScene(2);
		Player.Wait(0.1f);
		// With the remaining tutorial keys set, a reload creates no tutorial, and Player.Find
		// throws ArgumentException for the missing object.
		Assert.Throws<ArgumentException>(() => Player.Find("TutorialMap(Clone)"));
	}

	[Fact]
	public void TheDatabaseKeepsStarsUnlocksAndMissionsAndResets()
	{
		// update_Star_unlockl(3, 2) stores 2 stars for level 3 and unlocks level 4; Fresh.Sql
		// returns integers as long, hence 2L.
		Database.update_Star_unlockl(3, 2);
		Assert.Equal(2L, Fresh.Sql(Data, "select STAR from GamePlay where LEVELS = 3"));
		Assert.Equal(1L, Fresh.Sql(Data, "select UNLOCK from GamePlay where LEVELS = 4"));
		Database.update_Star(3, 3);
		Database.update_unlockl(9);
		Assert.Equal(3L, Fresh.Sql(Data, "select STAR from GamePlay where LEVELS = 3"));
		Assert.Equal(1L, Fresh.Sql(Data, "select UNLOCK from GamePlay where LEVELS = 9"));

		Database.update_missionCurResult(15, GameConstan.Mission_No1);
		Assert.Equal(3L, Fresh.Sql(Data, "select count(*) from MISSION where CUR_RESULT = 15"));
		Database.update_isFinishMission("SERVE 20 CUSTOMERS");
		Database.update_isDoneMission("SERVE 20 CUSTOMERS");
		Assert.Equal(2L, Fresh.Sql(Data, "select IS_FINISH + IS_DONE from MISSION where CONTENT = 'SERVE 20 CUSTOMERS'"));

		Database.ResetDatabase();
		// After the reset, no level keeps stars and none beyond level 1 stays unlocked.
		Assert.Equal(0L, Fresh.Sql(Data, "select count(*) from GamePlay where STAR > 0 or (UNLOCK = 1 and LEVELS > 1)"));
	}
}
