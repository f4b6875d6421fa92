/*
 * Holds game-wide constants, shared mutable flags and static helpers that store player resources.
 * Coins and gems are kept as long values under tags in sceneObjectFile through ES2, while hearts,
 * XP, boost counts, stars, mission totals and language go through PlayerPrefs. Each Add or Tru
 * helper reads the current value with its Get counterpart, adjusts it and writes it back; the coin
 * and gem helpers also refresh whichever UI singletons are alive. The heart helpers recompute
 * maxHeart from the keyBoostShopHeart key on every call, so the cap follows the shop boost without
 * a separate setup step.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GameConstan  {
	public const int Test = 1;
	/// <summary>
	/// Ten XP thresholds rising in steps of 100, from 100 at index 0 to 1000 at index 9.
	/// </summary>
	public static int[] XP = new int[10] {100, 200, 300, 400, 500, 600, 700, 800, 900 , 1000};
	/// <summary>
	/// Eleven food ids. The values jump from 8 to 32, so the ids are not contiguous and cannot be
	/// treated as a range.
	/// </summary>
	public static int[] unlockFood = new int[11] {3,4,5,6,7,8,32,33,34,35,36};
	/// <summary>
	/// Prefixes to be joined with a file path. The first has the form of a database connection URI,
	/// and the second the form of a path inside a jar archive.
	/// </summary>
	public const string databasePath = "URI=file:";
    public const string path = "jar:file:";
    public static string dataName = "HamburgerKC.db";
    /// <summary>
    /// These are static, so the boost and state flags keep their values across scene loads until
    /// some code resets them.
    /// </summary>
    public static bool notFire = false;
    public static bool fastCooking = false;
	public static bool doubleCoin = false;
	public static int totallMissionDone = 0;
	public static bool IsGameWin = false;
	public static bool activeUpgrade = false;
	public const float speedCus = 0.7f;

	public const string State_Cus1 = "State1";
	public const string State_Cus2 = "State2";
	public const string State_Cus3 = "State3";
	public const string State_Cus4 = "State4";
	public const string State_Cus5 = "isState5";
	public const string state_MoveCus = "Move";
	public const string keyBoostShopHeart = "BoostShopHeart";

	/// <summary>
	/// The four customer timings increase in order: happy is 11, sad is 15, angry is 25 and total
	/// is 32.
	/// </summary>
	public const float time_customer_total = 32;
	public const float time_customer_happy = 11;
	public const float time_customer_sad = 15;
	public const float time_customer_angry = 25;
	
	public const float randomTimeCus1 = 5f;
	public const float randomTimeCus2 = 7f;
	
	public const float timeBurrito = 7;
	public const float timeTaCo = 7;
	public const float timeBurger = 7;
	public const float timeHotDog = 7;
	public const int coinRecycleBin = 3;
	
	public const int MaxUpgrade = 3;
	
	public const float timeGoldPopUp = 5f;

	/// <summary>
	/// Per-level result counters. The seven fields line up in order with the seven Mission_No names
	/// below, from SERVE to THROW.
	/// </summary>
	public static int _numberResultServe = 0;
	public static int _numberResultDrink = 0;
	public static int _numberResultSandwich = 0;
	public static int _numberResultCoins = 0;
	public static int _numberResultTips = 0;
	public static int _numberResultLose = 0;
	public static int _numberResultThrow = 0;


	public static bool gemChoose = false;
	public static bool coinChoose = false;

	public static bool whenNoheart =false;

	public static bool watchAds1 = false;
	public static bool watchAds = false;
	public static bool watchAds3 = false;

	/// <summary>
	/// Levels at which the three boosts become available: 6, 10 and 15.
	/// </summary>
	public const int levelOpenBoost1 =6;
	public const int levelOpenBoost2 =10;
	public const int levelOpenBoost3 =15;

	public const int levelTutorialUpgrade = 5;

	/// <summary>
	/// Mutable heart cap. GetHeart and AddHeart rewrite it to 5 when keyBoostShopHeart exists and
	/// to 3 otherwise, so read it only after one of them has run.
	/// </summary>
	public static int maxHeart = 3;
	public const float timeCoutHeart = 1800f;
	/// <summary>
	/// Build indices passed to scene loading. GameLost switches to the _1 variants once the level
	/// reaches levelRestaurant2.
	/// </summary>
	public const int id_scene_map = 2;
	public const int id_scene_gameplay = 3;
	public const int id_scene_upgrade = 4;
	public const int id_scene_upgrade_1 = 5;
	public const int id_scene_gameplay_1 = 6;
	/// <summary>
	/// Levels below 31 load gameplay scene 3 and upgrade scene 4; level 31 and above load scenes 6
	/// and 5.
	/// </summary>
	public const int levelRestaurant2 = 31;
	public const int time_run_animation_loading = 3;
	public static int LevelUnlockWhenNoHeart;
	public static bool internetAvailable = true;
	public static bool HeatChoo = false;
	public static bool GemChoo = false;
	public const int time_cookCheese = 3;
	public const int gem_buyCus = 2;
	public const int gem_buyTime = 2;
	public const int gem_buyBoost = 5;

	public const string Mission_No1 = "SERVE";
	public const string Mission_No2 = "DRINK";
	public const string Mission_No3 = "SANDWICH";
	public const string Mission_No4 = "COINS";
	public const string Mission_No5 = "TIPS";
	public const string Mission_No6 = "LOSE";
	public const string Mission_No7 = "THROW";
	
	public const int level_TimeNoItemBurn = 6;
	public const int level_CustomerNoItemBurn = 11;
	public const int level_CustomerNoCustomerLeft = 5;
	public const int level_TimeNoCustomerLeft = 8;
	public const int level_CustomerHeartNoCustomerLeft = 14;
	public const int level_NoItemsRecycleBin = 12;
	public const string NumberVersionCode = "7";
	public const string NumberBuild = "TestModeBuild";
	public const string NumberVersion = "TestModeVersion";
	public const string APP_BUNDLE_ID = "com.fenroza.HamburgerFever";
	
	public static bool CloseGameobject = false;
	public const string BUY_25_GEMS = "5Gems";
	public const string BUY_45_GEMS = "30Gems";
	public const string BUY_100_GEMS = "60Gems";
	
	public const string BUY_2500_COINS = "500Coins";
	public const string BUY_4500_COINS = "3000Coins";
	public const string BUY_10000_COINS = "6000Coins";
	
	public const string BUY_JUNIOR_CHEF_PACK = "juniorpack";
	public const string BUY_MASTER_CHEF_PACK = "masterpack";
	public const string BUY_SOUS_CHEF_PACK = "sounspack";
	
	public const string BUY_STARTER_PACK = "btnBuyStarterPack";
	public const string BUY_5_HEARTS = "ButtonBuy";
	public const string BOOST_TIMER = "btn-info-timer";
	public const string BOOST_CUSTOMER = "btn-info-customer";
	public const string BOOST_BOOST1 = "btn-info-boost1";
	public const string BOOST_BOOST2 = "btn-info-boost2";
	public const string BOOST_BOOST3 = "btn-info-boost3";
	public const string BOOST_HEART = "btn-info-heart";
	public static bool isGemReward = false;
	public static bool isHeartReward = false;
	
	public const string is_buy_starter_pack = "is_buy_starter_pack";
	public const string is_buy_life = "is_buy_life";
	public const string is_show_congrast = "is_show_congrast";
	public const string is_show_new_version = "is_show_new_version";
	
	
	public const string STARTER_PACK = "com.fenroza.hamburgerfever.starterpack";
	public const string IAP_25_GEMS = "com.fenroza.hamburgerfever.5gems";
	public const string IAP_45_GEMS = "com.fenroza.hamburgerfever.45gems";
	public const string IAP_100_GEMS = "com.fenroza.hamburgerfever.100gems";
	
	
	public const string IAP_2500_COINS = "com.fenroza.hamburgerfever.2500coins";
	public const string IAP_4500_COINS = "com.fenroza.hamburgerfever.4500coins";
	public const string IAP_10000_COINS = "com.fenroza.hamburgerfever.10000coins";
	
	public const string IAP_JUNIOR_CHEF_PACK = "com.fenroza.hamburgerfever.juniorchefpack";
	public const string IAP_MASTER_CHEF_PACK = "com.fenroza.hamburgerfever.masterchefpack";
	public const string IAP_SOUS_CHEF_PACK = "com.fenroza.hamburgerfever.souschefpack";
	public const string IAP_5_HEARTS = "com.fenroza.hamburgerfever.upgradelifes";
	
	public const string LINK_NEW_VERSION = "https://play.google.com/store/apps/details?id=com.fenroza.HamburgerFever";
	public const string LINK_PLIST = "https://dl.dropboxusercontent.com/s/p19v1fjyi3jqzbc/HamburgerKC.plist";

	public const string PATH_DATABASE = "PATH_DATABASE";
	public const string PATH_PLIST = "PATH_PLIST";
	public const string KEY_NewVersionTitle = "NewVersionTitle";
	public const string KEY_NewVersionContent = "NewVersionContent";
	public const string KEY_VERSION_CODE = "Version";
	public const string KEY_FORCE_UPDATE = "ForceUpdate";

	/// <summary>
	/// Counter keys that GameLost reads and writes through PlayerPrefs. Renaming either string
	/// starts that stored count again from 0.
	/// </summary>
	public const string KEY_INDEX_GAME_LOST = "indextGameLost";
	public const string KEY_INDEX_GAME_WIN = "IndextGameWin";
	public const string KEY_PLIST_ON = "ON";
	public const string KEY_PLIST_OFF = "OFF";

	public const string KEY_ALREADY_RATE_GAME = "isAlreadyRateGame";
	public const string custom_popup_name = "custom_popup_name";
	public const string custom_popup_text = "custom_popup_text";
	public const string custom_popup_url = "custom_popup_url";
	public const string custom_popup_canShow = "CanshowCustomPopup";

	public const string showCustomPopUp = "ShowCustomPopUp";
	public const string showCustomPopUpInday = "ShowCustomPopUpInday";
	
	public const string KEY_CONTENT_PLIST = "KEY_CONTENT_PLIST";
	
	public const string KEY_ADS_SHOW ="AdsShowEvery";
	public const string KEY_SP_SHOW ="SPShowEvery";
	public const string KEY_SBR_SHOW ="SBRShowEvery";
	public const string KEY_Number_Open_GameMenu ="NumberOpenGame";
	public const string TestMode_PN ="TestMode_PN";
	public const string rateCounter1 ="rateCounter1";
	public const string rateCounter2 ="rateCounter2";
	public const string CanRate_ ="CanRate_";
	public const string RateSystem ="RateSystem";
	public const string rateTextStand ="rateTextStand";
	public const string rateText ="rateText";
	
	public const string AdsOnPause = "AdsOnPause";
	public const string AdsOnMenu = "AdsOnMenu";
	
	public const string numberGemReward = "numberGemReward";
	public const string numberCoinReward = "numberCoinReward";
	
	public const string disAbleTimeHeart = "disAbleTimeHeart";
	
	public const string timeCountedHeart = "timeCountHeart";
	
	public const string CongratualationText = "CongratualationText";
	public const string numberGemRewardCongRat = "numberGemRewardCongRat";
	public const string numberCoinRewardCongRat = "numberCoinRewardCongRat";
	public const string highScore = "highScoreLevel";
	
	// Facebook
	public const string isLoginFB = "isLoginFB";
	public const string isReward5GemFB = "isReward5GemFB";
	public const int number_top_FB_leaderbroad = 3;	// vi tri lay top
	
	public const string addHeartFisrtTime = "addHeartFisrtTime";
	
	public const string pushOneSignal = "pushOneSignal";
	
	public const string score_level_1 = "score_level_1";
	public const float _timeAds = 5f;
	public const float _timeAdsForHeart = 30f;
	/// <summary>
	/// File name that every ES2 coin and gem tag is appended to, as in sceneObjectFile followed by
	/// ?tag=totalMoney.
	/// </summary>
	public const string sceneObjectFile = "sceneObjectsFile.txt";

	public static bool ClosePupupRewardAdsFreeMenu = false;
	public static bool Earn1GemVideo = false;
	public static bool ClosePopupEarn1GemVideo = false;

	/// <summary>
	/// Returns the saved coin total, or 0 when the totalMoney tag has never been written. The
	/// stored long is narrowed to int on return.
	/// </summary>
	public static int GetCoin(){
		long result =0;
		if (ES2.Exists(sceneObjectFile + "?tag=totalMoney") == true) {
			result = ES2.Load<long>(sceneObjectFile + "?tag=totalMoney");
		}
		return (int)result;
	}
	/// <summary>
	/// Same pattern as GetCoin, using the totalGem tag, with 0 when the tag is absent.
	/// </summary>
	public static int GetGem(){
		long result =0;
		if (ES2.Exists(sceneObjectFile + "?tag=totalGem") == true) {
			result = ES2.Load<long>(sceneObjectFile + "?tag=totalGem");
		}
		return (int)result;
	}
	/// <summary>
	/// Recomputes maxHeart, then reads the saved heart count with a default of 3. A negative stored
	/// value is written back as 0. A value above the cap is clamped only in the returned result:
	/// for example, 5 stored without the boost key returns 3 and leaves 5 saved.
	/// </summary>
	public static int GetHeart(){
		if(PlayerPrefs.HasKey(keyBoostShopHeart)){
			maxHeart = 5;
		}else{
			maxHeart = 3;
		}
		int result = PlayerPrefsX.GetInt("PlayerHeart", 3);
		if(result < 0 ){
			result = 0;
			PlayerPrefs.SetInt ("PlayerHeart", 0);
		}
		if(result>maxHeart){
			result = maxHeart;
		}
		return result;
	}
	
	/// <summary>
	/// Adds to the coin total by read-modify-write through GetCoin. It then refreshes the top bar
	/// and every entry in both productUpgrade arrays, so upgrade states follow the new balance. The
	/// singleton checks use Unity object truthiness, so an absent or destroyed manager is skipped.
	/// </summary>
	public static void AddCoin(int number){
		int curentCoin = GetCoin()+ number;
		ES2.Save<long>((long)curentCoin, GameConstan.sceneObjectFile + "?tag=totalMoney");
		if(TopBarMap.instance)
			TopBarMap.instance.updateCoinGem();
		if(TopBarMap.instance)
			TopBarMap.instance.updateCoinGem();
		if(UpgradeManage.intance)
		{
			for(int i=0;i<UpgradeManage.intance.productUpgrade.Length;i++)
				UpgradeManage.intance.productUpgrade[i].updateState();
			for(int i=0;i<UpgradeManage.intance.productUpgrade1.Length;i++)
				UpgradeManage.intance.productUpgrade1[i].updateState();
		}
	}
	
	/// <summary>
	/// Same flow as AddCoin but subtracting. The saved total is written as computed, with no floor
	/// at zero.
	/// </summary>
	public static void TruCoin(int number){
		int curentCoin = GetCoin()- number;
		ES2.Save<long>((long)curentCoin, GameConstan.sceneObjectFile + "?tag=totalMoney");
		if(TopBarMap.instance)
			TopBarMap.instance.updateCoinGem();
		if(UpgradeManage.intance)
		{
			for(int i=0;i<UpgradeManage.intance.productUpgrade.Length;i++)
				UpgradeManage.intance.productUpgrade[i].updateState();
			for(int i=0;i<UpgradeManage.intance.productUpgrade1.Length;i++)
				UpgradeManage.intance.productUpgrade1[i].updateState();
		}
	}
	/// <summary>
	/// Adds gems with the same read-modify-write flow. Unlike AddCoin, it also refreshes the
	/// NeedBuyCus coin and gem text when that singleton is alive.
	/// </summary>
	public static void AddGem(int number){
		int curentGem = GetGem()+ number;
		ES2.Save<long>((long)curentGem, GameConstan.sceneObjectFile + "?tag=totalGem");
		if(TopBarMap.instance)
			TopBarMap.instance.updateCoinGem();
		if(NeedBuyCus.intance){
			NeedBuyCus.intance.updateTextCoinGem();		
		}
		if(UpgradeManage.intance)
		{
			for(int i=0;i<UpgradeManage.intance.productUpgrade.Length;i++)
				UpgradeManage.intance.productUpgrade[i].updateState();
			for(int i=0;i<UpgradeManage.intance.productUpgrade1.Length;i++)
				UpgradeManage.intance.productUpgrade1[i].updateState();
		}
	}	
	/// <summary>
	/// Adds or removes hearts and stores the result clamped between 0 and maxHeart. Example without
	/// the boost key: 2 hearts plus 3 gives 5, which is clamped and saved as 3; 1 heart minus 2
	/// saves 0.
	/// </summary>
	public static void AddHeart(int number){
		if(PlayerPrefs.HasKey(keyBoostShopHeart)){
			maxHeart = 5;
		}else{
			maxHeart = 3;
		}
		int CurHeart = GetHeart() + number;
		if(CurHeart > maxHeart){
			CurHeart = maxHeart;
		}
		if(CurHeart <= 0){
			CurHeart = 0;
		}
		if(CurHeart <6){
			PlayerPrefs.SetInt ("PlayerHeart", CurHeart);
		}else{
			PlayerPrefs.SetInt ("PlayerHeart", 5);
		}
	}
	/// <summary>
	/// Overwrites the stored XP with no range check. AddCurrent_XP builds on this by adding to the
	/// value from GetCurrent_XP, which defaults to 0.
	/// </summary>
	public static void SetCurrent_XP(int number){
		PlayerPrefs.SetInt ("CurrentXP", number);
	}
	public static void AddCurrent_XP(int number){
		int currentXP = GetCurrent_XP ()+number;
		SetCurrent_XP (currentXP);
	}
	public static int GetCurrent_XP(){
		return PlayerPrefsX.GetInt ("CurrentXP",0);
	}

	/// <summary>
	/// Formats seconds as MM:SS by flooring the minutes and the remaining seconds separately.
	/// Example: 125.7 gives 2 and 5, returned as 02:05. 6000 gives 100:00, because the format pads
	/// short values but does not cut long ones.
	/// </summary>
	public static string convertTime (float timeLeft){
		string  minute = Mathf.Floor(timeLeft / 60).ToString("00");     //Divide the time by sixty to get the minutes.
		string seconds = Mathf.Floor(timeLeft % 60).ToString("00");
		return  minute+":"+seconds;

	}
	public static int GetNumberNotFire(){
		return PlayerPrefs.GetInt("numberNotFire", 0);
	}
	/// <summary>
	/// Adds to a boost count and clamps a negative result to 0, so removing more than is held
	/// leaves 0. The double-coin and fast-cook methods below follow the same rule under their own
	/// keys.
	/// </summary>
	public static void AddNumberNotFire(int number){
		int curentNumberBoost= GetNumberNotFire()+ number;
		if (curentNumberBoost < 0) {
			curentNumberBoost=0;
		}
		PlayerPrefs.SetInt ("numberNotFire", curentNumberBoost);
	}
	public static int GetNumberDoubleCoin(){
		return PlayerPrefs.GetInt("numberDoubleCoin", 0);
	}
	public static void AddNumberDoubleCoin(int number){
		int curentDoubleCoin= GetNumberDoubleCoin()+ number;
		if (curentDoubleCoin < 0) {
			curentDoubleCoin=0;
		}
		PlayerPrefs.SetInt ("numberDoubleCoin", curentDoubleCoin);
	}
	public static int GetNumberFastCook(){
		return PlayerPrefs.GetInt("numberFastCook", 0);
	}
	public static void AddNumberFastCook(int number){
		int curentFastCook= GetNumberFastCook()+ number;
		if (curentFastCook < 0) {
			curentFastCook=0;
		}
		PlayerPrefs.SetInt ("numberFastCook", curentFastCook);
	}
	/// <summary>
	/// Stores a star count under the level string itself and flushes PlayerPrefs to disk at once.
	/// getStar returns 0 for a level never saved.
	/// </summary>
	public static void isSaveStar(int star, string level){
		PlayerPrefs.SetInt (level, star);
		PlayerPrefs.Save ();
	}
	public static int getStar(string level){
		return PlayerPrefs.GetInt (level, 0) ;
	}
	/// <summary>
	/// Marks an id by storing it as both key and value, so a later HasKey on the same id tells
	/// whether it was saved.
	/// </summary>
	public static void isSaveSomeThing(string ID){
		PlayerPrefs.SetString (ID, ID);
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// Adds to the mission-done total. A change that would make the total negative is dropped, and
	/// the stored value stays as it was.
	/// </summary>
	public static void setNumberMission(int number){
		int current = getNumberMission()+number;
		if(current >= 0){
			PlayerPrefs.SetInt ("Text_mission_done", current);
			PlayerPrefs.Save ();
		}
	}
	public static int getNumberMission(){
		return PlayerPrefs.GetInt ("Text_mission_done", 0);
	}
	public static List<objLanguages> objLanguage = new List<objLanguages> ();


	/// <summary>
	/// Returns the saved language id, or 1 when none has been saved.
	/// </summary>
	public static int GetLanguage ()
	{
		return PlayerPrefs.GetInt("Language",1);
		}

	public static void saveLanguage (int idLanguage)
	{
		PlayerPrefs.SetInt("Language",idLanguage);
	}
	/// <summary>
	/// Starts a rewarded ad through AdsController's singleton, passing the given object together
	/// with the callback name RewardCallBack as a string.
	/// </summary>
	public static void watchRewardVideoAds(GameObject gObject)
	{
		AdsController.instance.ShowAdMobRewarded (gObject,"RewardCallBack");	
	}
	/// <summary>
	/// Opens the free coin and gem popup through the FreeCoinGem singleton.
	/// </summary>
	void RewardCallBack()
	{
		FreeCoinGem.instance.showPopup();

	}
	
}
