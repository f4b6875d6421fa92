/*
 * Drives the map scene through simulated taps to check the game's shops and menus. The areas
 * covered are boost unlocks and gem purchases, the boost shop, store products, the five-heart
 * upgrade and its restore, offline popups, rewarded videos, missions, settings and the map's
 * buttons. Each test first calls Map to seed the reached level and tutorial flags and load the
 * map, then taps by object path and asserts on GameConstan totals, PlayerPrefs keys and on-screen
 * text. Printed captures console output for actions whose only visible effect is a logged call.
 */
using System;
using System.IO;
using Facebook.Unity;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	public ShopTests()
	{
		// Every test starts signed out, so the first tap on the Facebook button in the settings
		// test signs in.
		FB.LogOut();
	}

	// The map with the level reached and the map tutorials done (boost tutorials too unless asked to wait).
	static void Map(int level, bool boostTutorials = true)
	{
		PlayerPrefs.SetInt("Levels", level);
		// Leaving out the boost tutorial keys lets the first-unlock tutorial run when a boost
		// level is opened.
		foreach (var key in boostTutorials ? new[] { "TutorialMap1", "TutorialMap2", "TutorialBoost1", "TutorialBoost2", "TutorialBoost3" } : new[] { "TutorialMap1", "TutorialMap2" })
			PlayerPrefs.SetInt(key, 1);
		// The keys are written before the map loads, so the map starts with them already in place.
		Fresh.ToMap();
	}

	static bool Active(string path)
	{
		return Player.Find(path).activeInHierarchy;
	}

	static string Printed(Action act)
	{
		var was = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { act(); }
		finally { Console.SetOut(was); }
		return output.ToString();
	}

	[Fact]
	public void TheFirstBoostUnlockGrantsFourShownAsThreeATapMarksItAndEnteringTheLevelUsesOne()
	{
		// Level 6 with the boost tutorials unset brings up the first NotFire unlock.
		Map(6, false);
		Player.Tap("Grid/Level6");
		Player.Wait(1.5f);
		Assert.Equal(4, GameConstan.GetNumberNotFire());
		// Four are granted, but the counter reads one fewer than the count. Entering the level
		// then uses one, leaving 3.
		Assert.Equal("x3", Fresh.Text("NotFire/UsedBoost/numberText"));
		Assert.True(Active("TutorialMap(Clone)/Step5"));
		Player.Tap("Step5/btnBoost");
		Assert.True(PlayerPrefs.HasKey("TutorialBoost1"));
		Assert.True(GameConstan.notFire);
		// Each tap on the item toggles notFire, so two taps leave it on for the level.
		Player.Tap("NotFire/itemBoost");
		Assert.False(GameConstan.notFire);
		Player.Tap("NotFire/itemBoost");
		Assert.True(GameConstan.notFire);

		Player.Tap("LevelScreen/btnPlay");
		Player.Wait(3.5f);
		Assert.Equal(3, Engine.SceneIndex);
		Assert.Equal(3, GameConstan.GetNumberNotFire());
	}

	[Fact]
	public void WithNoBoostLeftBuyOpensTheGemShopWhenShortElseSellsThreeForFiveGems()
	{
		// With 4 gems the player is short of the 5-gem price, so buying opens the gem shop and
		// spends nothing. With 6 more gems (10 in all), 5 are spent for 3 boosts, leaving 5.
		GameConstan.AddGem(4);
		Map(15);
		Player.Tap("Grid/Level15");
		Player.Tap("FastCook/itemBoost");
		Assert.False(GameConstan.fastCooking);
		Player.Tap("FastCook/btnBuyBoost");
		Player.Tap("BuyFastCook/btnBuy");
		Assert.True(Active("GemShop"));
		Assert.False(Active("BuyFastCook"));
		Assert.Equal(4, GameConstan.GetGem());

		GameConstan.AddGem(6);
		Player.Tap("FastCook/btnBuyBoost");
		Player.Tap("BuyFastCook/btnBuy");
		Assert.Equal(3, GameConstan.GetNumberFastCook());
		Assert.Equal(5, GameConstan.GetGem());
		Assert.Equal("5", Fresh.Text("txtGems"));
		Assert.Equal("x3", Fresh.Text("FastCook/UsedBoost/numberText"));
		// Once the player owns boosts, the buy button is hidden.
		Assert.False(Active("FastCook/btnBuyBoost"));
	}

	[Fact]
	public void TheMapsGemShopOpensAgainAfterItIsClosed()
	{
		Map(15);
		Player.Tap("Grid/Level15");
		Player.Tap("FastCook/itemBoost");
		Player.Tap("FastCook/btnBuyBoost");
		Player.Tap("BuyFastCook/btnBuy");
		Player.Tap("GemShop/btnClose");
		// The wait lets the close finish before the shop is checked as hidden.
		Player.Wait(0.3f);
		Assert.False(Active("GemShop"));
		Player.Tap("FastCook/btnBuyBoost");
		Player.Tap("BuyFastCook/btnBuy");
		Assert.True(Active("GemShop"));
	}

	[Fact]
	public void TheBoostShopTellsEachBoostLocksThoseNotReachedAndSellsThreeForItsCost()
	{
		// At level 10 FastCook is still locked, but DoubleCoin is not. Three DoubleCoin cost 5 of
		// the 7 gems, leaving 2, and with only 2 left the next purchase opens the gem shop and the
		// count stays at 3.
		GameConstan.AddGem(7);
		Map(10);
		Player.Tap("btnBoostShop");
		Player.Wait(0.3f);
		Player.Tap("BoostShop/DoubleCoin/btnInfo");
		Assert.Equal("Increases Food Profit 2X.", Fresh.Text("InfoBoost/textContent"));
		Player.Tap("BoostShop/Heart/btnInfo");
		Assert.Equal("Get a Life!", Fresh.Text("InfoBoost/title"));
		Assert.True(Active("FastCook/iConLock"));
		Assert.False(Player.Find("FastCook/btnBuy").GetComponent<Button>().enabled);
		Assert.False(Active("DoubleCoin/iConLock"));

		Player.Tap("BoostShop/DoubleCoin/btnBuy");
		Player.Wait(0.2f);
		Player.Tap("BuyDoubleCoin/btnOk");
		Player.Wait(0.3f);
		Assert.Equal(3, GameConstan.GetNumberDoubleCoin());
		Assert.Equal(2, GameConstan.GetGem());
		Assert.Equal("3", Fresh.Text("BoostShop/DoubleCoin/numberCurrent"));
		Assert.Equal("2", Fresh.Text("txtGems"));
		Assert.False(Active("BuyDoubleCoin"));

		Player.Tap("BoostShop/DoubleCoin/btnBuy");
		Player.Wait(0.2f);
		Player.Tap("BuyDoubleCoin/btnOk");
		Assert.True(Active("GemShop"));
		Assert.Equal(3, GameConstan.GetNumberDoubleCoin());
	}

	[Fact]
	public void TheShopsOpenWithTheStorePricesAndAnUnpaidPurchaseGrantsNothing()
	{
		Map(1);
		Player.Tap("btnAddGem");
		Assert.Equal("0", Fresh.Text("GemScreen(Clone)/sounspack/Price"));
		Assert.Equal("USD", Fresh.Text("GemScreen(Clone)/500Coins/Currency"));
		Assert.Equal("USD", GameSetting.IAP_Currency);
		// The expected array fixes which product slots get a price and which stay null.
		Assert.Equal(new[] { null, null, null, "0", "0", "0", "0", "0", "0", "0", null }, GameSetting.localPriceArray);
		Player.Tap("GemScreen(Clone)/masterpack");
		Player.Tap("GemScreen(Clone)/btnStarterPack");
		Assert.Equal("USD 0", Fresh.Text("StarterPack(Clone)/txtPrice"));
		// Without payment the starter pack adds no coins or gems and sets no purchase flag.
		Player.Tap("StarterPack(Clone)/btnBuyStarterPack");
		Assert.Equal(0, GameConstan.GetCoin());
		Assert.Equal(0, GameConstan.GetGem());
		Assert.False(PlayerPrefs.HasKey("is_buy_starter_pack"));
	}

	[Fact]
	public void EachPaidProductGrantsItsCoinsAndGems()
	{
		Map(1);
		// With TestPays on, purchases complete, unlike in the previous test.
		UnityPurchasing.TestPays = true;
		Player.Tap("btnAddCoin");
		// Each entry pairs a product button with the coins and gems it adds. Each grant is checked
		// as a difference, so the totals from earlier products don't matter.
		var grants = new[] { ("500Coins", 2500, 0), ("3000Coins", 4500, 0), ("6000Coins", 10000, 0), ("juniorpack", 50000, 500), ("masterpack", 100000, 1000), ("sounspack", 200000, 1000) };
		foreach (var (button, coins, gems) in grants)
		{
			int coin = GameConstan.GetCoin(), gem = GameConstan.GetGem();
			Player.Tap("CoinScreen(Clone)/" + button);
			Assert.Equal((coins, gems), (GameConstan.GetCoin() - coin, GameConstan.GetGem() - gem));
		}
		Assert.Equal(GameConstan.GetCoin().ToString(), Fresh.Text("txtCoins"));

		Player.Tap("CoinScreen(Clone)/btnStarterPack");
		Player.Tap("StarterPack(Clone)/btnBuyStarterPack");
		// The six products add 367000 coins and 2500 gems, so the starter pack accounts for 4000
		// coins and 25 gems.
		Assert.Equal(371000, GameConstan.GetCoin());
		Assert.Equal(2525, GameConstan.GetGem());
		Assert.Equal(1, PlayerPrefs.GetInt("is_buy_starter_pack"));
		Player.Wait(0.1f);
		Assert.False(Active("CoinScreen(Clone)/btnStarterPack"));
		// Player.Find throws ArgumentException for a missing path, so this proves the popup is
		// gone.
		Assert.Throws<ArgumentException>(() => Player.Find("StarterPack(Clone)"));
	}

	[Fact]
	public void TheFiveHeartUpgradeRaisesTheCapAndRestoreGivesItBackThroughItsDialog()
	{
		Map(1);
		Player.Tap("btnAddHeart");
		// This first, unpaid tap leaves the upgrade flag unset.
		Player.Tap("BoostShop/Heart/ButtonBuy");
		Assert.False(PlayerPrefs.HasKey("BoostShopHeart"));
		UnityPurchasing.TestPays = true;
		Player.Tap("BoostShop/Heart/ButtonBuy");
		Assert.Equal(5, GameConstan.GetHeart());
		Assert.Equal("5", Fresh.Text("BoostShop/Heart/numberCurrent"));
		Assert.False(Active("BoostShop/Heart/ButtonBuy"));
		Assert.Equal("heart_on", Player.Find("Hearts/heart5").GetComponent<Image>().sprite.name);

		// Wiping the prefs and reloading the map scene puts the player in the state of a
		// reinstall, with only the store able to restore the upgrade.
		PlayerPrefs.DeleteAll();
		Engine.LoadScene(2);
		Player.Tap("btnSetting");
		Player.Tap("Setting/btnRestore");
		Assert.Equal("You don't seem to have purchased this yet. [Ok]", MobileNativePopups.OpenDialog);
		Player.Dialog("Ok");
		// The store controller is read from the manager's private field so the product can be
		// given a receipt. Without it, restore reports that nothing was bought.
		var store = Build.Get<IStoreController>(Player.Find("Setting").GetComponent<IAPManagerBuyLife>(), "m_StoreController");
		store.products.WithID(GameConstan.IAP_5_HEARTS).hasReceipt = true;
		Player.Tap("Setting/btnRestore");
		Assert.Equal("Successfully UPGRADE LIFES restored. [Ok]", MobileNativePopups.OpenDialog);
		Player.Dialog("Ok");
		Assert.Equal(1, PlayerPrefs.GetInt("RestoreHeart"));
		Assert.Equal(5, GameConstan.GetHeart());
		// After a successful restore, the restore button is hidden.
		Assert.False(Active("Setting/btnRestore"));
	}

	[Fact]
	public void OfflineTheShopsShowTheNoInternetPopupInstead()
	{
		Map(15);
		// With the network unreachable, each entry point shows the offline popup instead of its
		// screen.
		Application.internetReachability = NetworkReachability.NotReachable;
		Player.Tap("btnAddCoin");
		Assert.StartsWith("No Internet Connection!", MobileNativePopups.OpenDialog);
		Player.Dialog("OK");
		Assert.Throws<ArgumentException>(() => Player.Find("CoinScreen(Clone)"));

		Player.Tap("Grid/Level15");
		Player.Tap("NotFire/btnBuyBoost");
		Player.Tap("BuyNotFire/btnBuy");
		// When short of gems offline, a dialog is shown in place of the gem shop.
		Assert.Equal("You don't have enough gems. You are currently not connected to the internet. [OK]", MobileNativePopups.OpenDialog);
		Assert.False(Active("GemShop"));

		Player.Tap("WatchAdsPopup");
		Player.Tap("WatchAd/btnWatch");
		Assert.StartsWith("No Internet Connection!", MobileNativePopups.OpenDialog);
		Assert.Equal(0, GameConstan.GetGem());
	}

	[Fact]
	public void AWatchedVideoGivesTheRemoteGemRewardOnCloseThenTheButtonWaitsFiveMinutes()
	{
		Map(1);
		Player.Tap("WatchAdsPopup");
		Player.Tap("WatchAd/btnWatch");
		Assert.Equal("x 1", Fresh.Text("Canvas/RewardPopUp/textNumber"));
		Assert.True(Active("Canvas/RewardPopUp/iconGem"));
		// The reward is shown in a popup but only added when Collect is tapped.
		Assert.Equal(0, GameConstan.GetGem());
		Player.Tap("Canvas/RewardPopUp/btnCollect");
		Player.Wait(0.3f);
		Assert.Equal(1, GameConstan.GetGem());
		Assert.False(Active("WatchAdsPopup"));
		// The delay timer counts down from five minutes, so shortly after collecting it reads
		// 04:5x.
		Assert.StartsWith("04:5", Fresh.Text("DelayTimePopup/TimeWatchAds"));

		// Storing the current time under this key ends the wait now, so the button returns and the
		// delay popup hides.
		TopBarMap.SetDouble("reactivatestartVideoEarn1Gem", DateTime.Now.ToOADate());
		Player.Wait(0.1f);
		Assert.True(Active("WatchAdsPopup"));
		Assert.False(Active("DelayTimePopup"));
		Player.Tap("WatchAdsPopup");
		Player.Tap("WatchAd/btnWatch");
		Player.Tap("Canvas/RewardPopUp/btnCollect");
		Assert.Equal(2, GameConstan.GetGem());
	}

	[Fact]
	public void TheShopsFreeVideoGivesCoinsOrGemsAsChosen()
	{
		Map(1);
		Player.Tap("btnAddCoin");
		Player.Tap("btnFreeCoins");
		Player.Tap("FreeCoinGem(Clone)/btnWatch");
		// Each collected video adds 50 coins and no gems, so two give 100.
		Assert.Equal("x 50", Fresh.Text("FreeCoinGem(Clone)/RewardPopUp/textNumber"));
		Player.Tap("FreeCoinGem(Clone)/RewardPopUp/btnCollect");
		Assert.Equal(50, GameConstan.GetCoin());
		Assert.Equal(0, GameConstan.GetGem());
		Player.Tap("FreeCoinGem(Clone)/btnWatch");
		Player.Tap("FreeCoinGem(Clone)/RewardPopUp/btnCollect");
		Assert.Equal(100, GameConstan.GetCoin());
	}

	[Fact]
	public void AMetMissionShowsClaimOnceAndClaimingPaysAndMarksIt()
	{
		// Marking the serve-20 mission as met makes its row claimable.
		Fresh.Sql(Data, "update MISSION set CUR_RESULT = 20 where CONTENT = 'SERVE 20 CUSTOMERS'");
		Map(1);
		Player.Tap("btnMission");
		var rows = Player.Find("Missions/List").transform;
		Assert.Equal(12, rows.childCount);
		Assert.Equal("Rookie Server", rows.GetChild(0).Find("txtMissionName").GetComponent<Text>().text);
		Assert.Equal("POUR 30 DRINKS", rows.GetChild(3).Find("txtMissionContent").GetComponent<Text>().text);
		// The mission count equals the number of claimable missions, here only the first row.
		Assert.Equal(1, GameConstan.getNumberMission());
		Assert.True(rows.GetChild(0).Find("btnClaim_On").gameObject.activeSelf);
		Assert.False(rows.GetChild(0).Find("btnClaim_Off").gameObject.activeSelf);
		Assert.False(rows.GetChild(1).Find("btnClaim_On").gameObject.activeSelf);

		// Claiming pays 100 coins and 1 gem, lowers the count to 0 and writes IS_FINISH = 1 to the
		// table.
		Player.Tap("btnClaim_On");
		Assert.Equal(100, GameConstan.GetCoin());
		Assert.Equal(1, GameConstan.GetGem());
		Assert.Equal(0, GameConstan.getNumberMission());
		Assert.Equal(1L, Fresh.Sql(Data, "select IS_FINISH from MISSION where NAME = 'Rookie Server'"));
		Assert.Equal("100", Fresh.Text("txtCoins"));
		Assert.False(Active("btnClaim_On"));

		Player.Tap("Missions/btnClose");
		Player.Tap("btnMission");
		Player.Wait(0.1f);
		// The reopened list reads the finished flag back and shows the row as complete.
		Assert.True(Active("List/Mission(Clone)/imgComplete"));
		Assert.Equal(0, GameConstan.getNumberMission());
	}

	[Fact]
	public void TheGameStartsAtFullVolumeWithFullSliders()
	{
		Map(1);
		Assert.Equal(1f, MapController.instance.audioMap.volume);
		Player.Tap("btnSetting");
		// The sound source starts at 0.8 while its slider reads full.
		Assert.Equal(0.8f, SoundManager.instance.GetComponent<AudioSource>().volume);
		Assert.Equal(1f, Player.Find("SliderSound/Fill").GetComponent<Image>().fillAmount);
		Assert.Equal(1f, Player.Find("SliderMusic/Fill").GetComponent<Image>().fillAmount);
	}

	[Fact]
	public void SettingsSetTheVolumesSignInAndOutAndOpenMailAndComingSoon()
	{
		Map(1);
		Player.Tap("btnSetting");
		Player.Set("SliderSound", 0.5f);
		Player.Set("SliderMusic", 0.25f);
		// The sound slider is scaled by 0.8 (0.5 gives 0.4), while music follows its slider
		// directly and also sets the map's audio.
		Assert.Equal(0.4f, SettingSoundMusic.volumSound);
		Assert.Equal(0.25f, SettingSoundMusic.volumMusic);
		Assert.Equal(0.25f, MapController.instance.audioMap.volume);

		Player.Tap("Setting/btnFacebook");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(1, PlayerPrefs.GetInt("isLoginFB"));
		// Signing in sets isLoginFB to 1 and swaps the button to its logout sprite. Signing out
		// removes the key.
		Assert.Equal("MapScreen/fb-button-logout", Player.Find("Setting/btnFacebook").GetComponent<Image>().sprite.name);
		Player.Tap("Setting/btnFacebook");
		Assert.False(FB.IsLoggedIn);
		Assert.False(PlayerPrefs.HasKey("isLoginFB"));
		// Posting the score signed out asks to sign in with the publish permission first.
		Assert.Contains("FB.API POST /me/scores", Printed(() => Player.Find("Setting").GetComponent<SettingControler>().PostScore()));
		Assert.True(FB.IsLoggedIn);

		// The support button logs an OpenURL call for a mail link with a Feedback subject and an
		// empty body.
		Assert.Matches(@"OpenURL: mailto:support@studio\.example\?subject=Feedback(%20\w*)+\.&body=", Printed(() => Player.Tap("btnSupport")));
		Player.Tap("Setting/btnComingSoon");
		// Opening the coming-soon panel leaves the sound volume at the slider's 0.4.
		Assert.Equal(0.4f, SoundManager.instance.GetComponent<AudioSource>().volume);
		Assert.True(Active("Setting/commingSoon"));
		Player.Tap("commingSoon/btnClose");
		Assert.False(Active("Setting/commingSoon"));
	}

	[Fact]
	public void TheMapsButtonsOpenComingSoonTheTryOutAdAndTheUpgradesOnceTaught()
	{
		Map(1);
		Player.Tap("btnComingSoon");
		Assert.True(Active("Canvas/CommingSoon(Clone)"));
		// The try-out button starts loading an interstitial ad.
		Assert.Contains("Interstitial ad: Loading", Printed(() => Player.Tap("btnTryNewGame")));
		// Until the upgrade tutorial is done, the upgrade button stays on the map (scene 2). Once
		// it is done, the button opens scene 4.
		Player.Tap("btnUpgradeRest1");
		Player.Wait(3.5f);
		Assert.Equal(2, Engine.SceneIndex);

		PlayerPrefs.SetInt("TutorialUpgrade", 1);
		Engine.LoadScene(2);
		Player.Wait(0.1f);
		Assert.True(Active("btnUpgradeRest1/open"));
		Player.Tap("btnUpgradeRest1");
		Player.Wait(3.5f);
		Assert.Equal(4, Engine.SceneIndex);
	}
}
