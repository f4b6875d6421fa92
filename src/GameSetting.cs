/*
 * Holds game-wide state as static fields that other scripts read and write: currencies, cooking
 * timers, level targets, upgrade levels, prices and the current GameState. Static helpers show
 * native alert dialogs and queue a local Android notification. Another helper reads text values
 * from a plist kept in PlayerPrefs, and two more instantiate the coin and gem shop popups under
 * the scene Canvas. Dialog buttons open the store page, open a given URL, restore purchases
 * through IAPManagerBuyLife, or only log. Every field and method is static, so values last until
 * the app closes and are shared by all scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using PlistCS;
using UnityEngine.UI;
using System;
using Assets.SimpleAndroidNotifications;
using TheNextFlow.UnityPlugins;



public class GameSetting : MonoBehaviour {

	public static int Square_Pan_Num;
	public static int Round_Pan_Num;
	public static int Dish_Bugger_Num;
	public static int Dish_Hotdog_Num;

	/// <summary>
	/// GameWin moves the state from isPlaying to isGameover when a level is won; isPause is left as
	/// it is.
	/// </summary>
	public enum GameState{
		isPlaying, isPause , isGameover
	}
	public static int PlayerCoins = 0 ;//0
	public static int PlayerGems= 3;//3
	
	public static int TimeBurger = 7;//7
	public static int TimeHotdog = 7;//7
	public static int TimeBurrito = 7; //7
	public static int TimeTaco = 7;//7
	public static int TimeMachineNacho = 7;//7

	public static float TimeMeat ;
	public static float TimeSausage ;
	public static float TimeSoda ;
	public static float TimeFried ;
	// test XP
	public static int XP_COINS;

	public static int CUS_NUM ;
	public static int COINS_LEVEL ;
	public static int TIME_LEVEL ;
	/// <summary>
	/// GameWin compares STAR with the stars just earned and rewrites them only when the new count
	/// is higher. STAR2 and STAR3 are thresholds: a count below STAR2 gives one star, and STAR3 or
	/// more gives three.
	/// </summary>
	public static int STAR ;
	public static int STAR1 ;
	public static int STAR2 ;
	public static int STAR3 ;

	public static int TIME_CUS;
	public static int TIME_COOK_MEAT ;
	public static int TIME_COOK_SAUSAGE ;
	public static int TIME_COOK_SODA ;

	public static int Current_Coins = 0, Current_XP = 0, Current_Heart=0, Current_Gems = 0;
	public static int NUM_FOOD =0;
	/// <summary>
	/// Starts as 11 null entries, so indexes 0 to 10 can be assigned without Add.
	/// </summary>
	public static List<string> localPriceArray = new List<string>(new string[11]);
	public static Dictionary<string, object> parameters = new Dictionary<string, object>();
	// Speed for customer
	public static float[] ListTimeCus;
	public static float[] ListTimeCusRandom;
	/// <summary>
	/// Number of the level being played. GameWin uses it to build the PlayerPrefs keys for stars
	/// and high scores and as the database row key.
	/// </summary>
	public static int Num_Levels;
	/// <summary>
	/// Chooses which counter GameWin grades stars on: coins, hearts or gems, depending on the case
	/// list there.
	/// </summary>
	public static int isFinish;

	public static int FoodID1, FoodID2, FoodID3;

	public static int FriedUp, MachineUp, LettuceUp, CheeseUp, SodaUp, CokeUp, ChetkupUp, TomatoUp, SausageUp, MeatUp, HotdogUp, BurgerUp;

	public static bool unlock_all_level;

	public static int PriceMeat, PriceSausage, PriceHotdog, PriceBurger, PriceTomato, PriceLettuce, PriceChesse, PriceKetchup, PriceSoda, PricePotato;
	public static int PriceBurrito, PriceTaco, PriceCheese, PriceMeat2, PriceGuacaole, PriceChilli, PriceYorgurt, PriceSalad, PriceSoda2, PriceNacho, PriceSaldTaco;


	public static int BurritoUp,TacoUp,Cheese2Up,Meat2Up,GuacaoleUp,ChilliUp,YorgurtUp,SaladUp,NachoUp,MachineNachoUp,Soda2Up,SaladTacoUp;

	public static bool isFBLogin;
	public static string IAP_Currency;

	public static bool is_IAP_Screen;

	public static GameState _gameState;
	/// <summary>
	/// When set, GameWin awards three stars whatever the counters hold.
	/// </summary>
	public static bool isTestGame;

	public static bool isCompleteDownloadPlist;

	public static float timeCoutCombo;

	public static bool isHasInternet;

	public static void showNoInternetPopup()
	{

		MobileNativePopups.OpenAlertDialog("No Internet Connection!",
			"No internet connection available. Please make sure your device is connected to the internet.",
			"OK", () => {
				Debug.Log("Cancel was pressed");
			});
	}
	public static void PopupNotEnoughGem()
	{
		MonoBehaviour.print ("PopupNotEnoughGem");
		MobileNativePopups.OpenAlertDialog("",
			"You don't have enough gems. You are currently not connected to the internet.",
			"OK", () => {
				Debug.Log("Cancel was pressed");
			});
	}
	public static void PopupNotEnoughCoin()
	{
		MonoBehaviour.print ("PopupNotEnoughCoin");
		MobileNativePopups.OpenAlertDialog("",
			"You don't have enough coins. You are currently not connected to the internet.",
			"OK", () => {
				Debug.Log("Cancel was pressed");
			});
	}
	public static void showHasNewVersionAskToUpdatePopup()
	{
		// Title and body come from the downloaded plist. Update opens the store page; Later only
		// logs.
		MobileNativePopups.OpenAlertDialog(getValueFromKeyInPlist("NewVersionTitle"),
			getValueFromKeyInPlist("NewVersionContent"),
			"Update", "Later", () => {
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenroza.HamburgerFever");
			}, () => {
				Debug.Log("Cancel was pressed");
			});
	}

	public static void showHasNewVersionForceUpdatePopup()
	{
		// Forced variant: the only button opens the store page, so there is no way to dismiss the
		// dialog without it.
		MobileNativePopups.OpenAlertDialog(getValueFromKeyInPlist("NewVersionTitle"),
			getValueFromKeyInPlist("NewVersionContent"),
			"Update", () => {
				Debug.Log("Cancel was pressed");
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenroza.HamburgerFever");
			});
	}

	public static void customPopup(string title , string content , string url)
	{
		Debug.LogError("Canshowcustompopup::" + PlayerPrefs.GetString("CanshowCustomPopup"));
		// Yes opens the given URL and sets ShowCustomPopUpInday to 1; No only logs.
		MobileNativePopups.OpenAlertDialog(title,
			content,"Yes", "No",
			() => {
				Application.OpenURL(url);
				PlayerPrefs.SetInt("ShowCustomPopUpInday" , 1);
			}, () => {
				Debug.Log("Cancel was pressed");
			});
	}

	public static void PopupAlertConfirm(string title , string content , string nameButton)
	{
		MobileNativePopups.OpenAlertDialog(title,
			content,nameButton,
			() => {
				Debug.Log("Cancel was pressed");
			});
	}
	public static void PopupRestore(string title , string content , string nameButton)
	{
		// When the button is pressed, both products are restored. PopupRestoreLife and
		// PopupRestoreSP below each restore one of them.
		MobileNativePopups.OpenAlertDialog(title,
			content,nameButton,
			() => {
				IAPManagerBuyLife.instance.RestoreAddCoinGem("com.fenroza.hamburgerfever.upgradelifes");
				IAPManagerBuyLife.instance.RestoreAddCoinGem("com.fenroza.hamburgerfever.starterpack");
				Debug.Log("Cancel was pressed");
			});
	}
	public static void PopupRestoreLife(string title , string content , string nameButton)
	{
		MobileNativePopups.OpenAlertDialog(title,
			content,nameButton,
			() => {
				IAPManagerBuyLife.instance.RestoreAddCoinGem("com.fenroza.hamburgerfever.upgradelifes");
				Debug.Log("Cancel was pressed");
			});
	}
	public static void PopupRestoreSP(string title , string content , string nameButton)
	{
		MobileNativePopups.OpenAlertDialog(title,
			content,nameButton,
			() => {
				IAPManagerBuyLife.instance.RestoreAddCoinGem("com.fenroza.hamburgerfever.starterpack");
				Debug.Log("Cancel was pressed");
			});
	}
	public static void PopupFreeAddHeart()
	{
		Debug.LogError("PopupFreeAddHeart");
		MobileNativePopups.OpenAlertDialog("",
			"You just received 3 heart from us and this is the only time.",
			"OK", () => {
				Debug.Log("Cancel was pressed");
			});
	}
	/*-----------------------------------------------Show local Notifications---------------------------------------------*/

	public static void showLocalNotification(string content , float numberMinutes)
	{
		// numberMinutes is passed to TimeSpan.FromSeconds, so a value of 90 schedules the
		// notification 90 seconds ahead. The Id is a random non-negative int, so separate calls
		// normally get separate notifications.
		var notificationParams = new NotificationParams
		{
			Id = UnityEngine.Random.Range(0, int.MaxValue),
			Delay = TimeSpan.FromSeconds(numberMinutes),
			Title = "Hamburger Fever",
			Message = content,
			Ticker = "Ticker",
			Sound = true,
			Vibrate = true,
			Light = true,
			SmallIcon = NotificationIcon.Heart,
			SmallIconColor = new Color(0, 0.5f, 0),
			LargeIcon = "app_icon"
		};

		NotificationManager.SendCustom(notificationParams);
	}
	public static void ScheduleNotification(float numberMinutes , string content)
	{
	}
	public static void RegisterForNotification()
	{
	}

	/*-------------------Get Key From Content.plist----------------*/
	public static string getValueFromKeyInPlist(string nameKey)
	{
		// Parses the plist text stored under KEY_CONTENT_PLIST on every call and copies the
		// requested value into PlayerPrefs under its own key. The result is returned from
		// PlayerPrefs. A key absent from the plist makes the dictionary indexer throw
		// KeyNotFoundException.
		var dict = (Dictionary<string,object>)PlistCS.Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
		PlayerPrefs.SetString(nameKey,dict[nameKey].ToString());
		return PlayerPrefs.GetString(nameKey);
	}
	/*--------------------------------------------------------------*/


	public static void gemPopupShow() {
		// Setting transform.parent keeps the world position. For that reason, local position and
		// scale are reset so the popup sits at the centre of the object named Canvas at its
		// natural size.
		GameObject popup = Instantiate (Resources.Load ("Prefab/GemScreen") as GameObject);
		popup.transform.parent = GameObject.Find ("Canvas").transform;
		popup.transform.localPosition = Vector3.zero;
		popup.transform.localScale = Vector3.one;
	
	}
	public static void coinsPopupShow() {
		// Same steps as gemPopupShow, with the coin shop prefab.
		GameObject popup = Instantiate (Resources.Load ("Prefab/CoinScreen") as GameObject);
		popup.transform.parent = GameObject.Find ("Canvas").transform;
		popup.transform.localPosition = Vector3.zero;
		popup.transform.localScale = Vector3.one;

	}
}
