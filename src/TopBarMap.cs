/*
 * Shows coin, gem and heart status on the map screen and runs the cooldown for the
 * watch-an-ad-for-a-gem reward. OnEnable sets the static instance, picks the heart cap from the
 * BoostShopHeart key and draws the hearts. Update refreshes balances while GameManage._isClaim
 * holds and counts down the ad cooldown. saveTimeAds writes start and end times to PlayerPrefs
 * through the SetDouble helpers, and Update reads them back each frame until the end time passes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TopBarMap : MonoBehaviour {
	
	public static TopBarMap instance;
	
	public Text txtCoins;
	public Text txtGems;
	public Text TimeWatchAds;
	
	/// <summary>
	/// updateHeart sets these by fixed indexes 0 to 4, so at least five images are expected.
	/// </summary>
	[SerializeField] private Image[] Heart;
	
	public GameObject buyHeart;
	public GameObject addHeart;
	public GameObject coinPopup;
	public GameObject gemPopup;
	public GameObject DelayTimePopup;
	
	
	[SerializeField] private Sprite heart_on;
	[SerializeField] private Sprite heart_off;
	/// <summary>
	/// Shown in slots four and five while BoostShopHeart is absent, marking the hearts above the
	/// cap of 3.
	/// </summary>
	[SerializeField] private Sprite heart_ice;
	
	// thoi gian phai cho
	public Text txtTimeHeart;
	
	private System.DateTime timeToWatchNextAd;
	
	public Button WatchAdsPopup;
	
	
	/// <summary>
	/// Seconds left in the ad cooldown; zero or less ends it in Update.
	/// </summary>
	private double timeLeft;

	void OnEnable() {
		instance = this;
		txtCoins.text = GameConstan.GetCoin().ToString();
		txtGems.text = GameConstan.GetGem().ToString();
		
		if(PlayerPrefs.HasKey("BoostShopHeart")) {
			// The boost raises the heart cap from 3 to 5; updateHeart compares against this cap.
			GameConstan.maxHeart = 5;
		} else {
			GameConstan.maxHeart = 3;		
		}
		
		// Update heart
		updateHeart();
		
		if(TimeWatchAds) {
			TimeWatchAds.gameObject.SetActive(false);
		}
		
		DelayTimePopup.SetActive(false);
		
	}
	
	public void ShowCoinPopup() {
		if(SkeletonIRVExample.HasInternet()) {
			coinsPopupShow();
		} else {
			GameSetting.showNoInternetPopup();
		}
	}
	
	public void ShowGemPopup() {
		if(SkeletonIRVExample.HasInternet()) {
			gemPopupShow();
		} else {
			GameSetting.showNoInternetPopup();
		}
	}
	
	// Check status Heart at HomeScreen
	public void updateHeart() {
		
		float timeCountHeart = TimerHeart.timeCoutHeart;
			
		if(PlayerPrefs.HasKey("BoostShopHeart")) {
			timeCountHeart = TimerHeart.timeCoutHeart * 0.5f;
		}
	
		
		int numberHeart = GameConstan.GetHeart();
		
		// At the cap the refill timer is stopped and cleared and the label reads Full; below the
		// cap the timer state is left untouched here.
		if(numberHeart == GameConstan.maxHeart) {
			TimerHeart.isCoutingTimer = false;
			
			TimerHeart.timeLeft = 0f;
			
			txtTimeHeart.text = "Full";
		}
		
		// Counts outside 0 to 5 match no case and leave the sprites as they were.
		switch(numberHeart) {
		case 5: 
			for(int i = 0; i < Heart.Length; i++) {
				Heart[i].sprite = heart_on;
			}
			
			// Hides the image at child 0 of child 2 of this bar when hearts are full; case 3 does
			// the same only without the boost, when 3 is the cap.
			transform.GetChild(2).GetChild(0).GetComponent<Image>().enabled = false;
			break;
		case 4:
			for(int i = 0; i < 4; i++) {
				Heart[i].sprite = heart_on;
			}
			Heart[4].sprite = heart_off;
			break;
		
		case 3:
			Heart[0].sprite = heart_on;
			Heart[1].sprite = heart_on;
			Heart[2].sprite = heart_on;
			Heart[3].sprite = heart_off;
			Heart[4].sprite = heart_off;
			if(!PlayerPrefs.HasKey("BoostShopHeart")) {
				transform.GetChild(2).GetChild(0).GetComponent<Image>().enabled = false;
				Heart[3].sprite = heart_ice;
				Heart[4].sprite = heart_ice;
			}
			break;
		case 2:
			Heart[0].sprite = heart_on;
			Heart[1].sprite = heart_on;
			Heart[2].sprite = heart_off;
			Heart[3].sprite = heart_off;
			Heart[4].sprite = heart_off;
			if(!PlayerPrefs.HasKey("BoostShopHeart")) {
				Heart[3].sprite = heart_ice;
				Heart[4].sprite = heart_ice;
			}
			break;
		case 1:
			Heart[0].sprite = heart_on;
			Heart[1].sprite = heart_off;
			Heart[2].sprite = heart_off;
			Heart[3].sprite = heart_off;
			Heart[4].sprite = heart_off;
			if(!PlayerPrefs.HasKey("BoostShopHeart")) {
				Heart[3].sprite = heart_ice;
				Heart[4].sprite = heart_ice;
			}
			break;
		case 0:
			
			Heart[0].sprite = heart_off;
			Heart[1].sprite = heart_off;
			Heart[2].sprite = heart_off;
			Heart[3].sprite = heart_off;
			Heart[4].sprite = heart_off;
			if(!PlayerPrefs.HasKey("BoostShopHeart")) {
				Heart[3].sprite = heart_ice;
				Heart[4].sprite = heart_ice;
			}
			break;
		}
	}
	
	void Update() {
		// While the claim flag is set, the balances are re-read every frame.
		if(GameManage._isClaim) {
			GameSetting.PlayerCoins = GameConstan.GetCoin();
			txtCoins.text = GameSetting.PlayerCoins.ToString();
			txtGems.text = GameConstan.GetGem().ToString();
		}
		
		if(GameConstan.ClosePopupEarn1GemVideo) {
			// The flag is consumed once, so the cooldown start time is written only once per
			// closed reward popup.
			saveTimeAds();
			GameConstan.ClosePopupEarn1GemVideo = false;	
		}
		
		// Cooldown example: the times are saved 5 minutes apart, so after 2 minutes 10 seconds,
		// cooldown minus elapsed is 2:50, shown as 02:50, with timeLeft 170.
		if(PlayerPrefs.HasKey("show ads VideoEarn1Gem")) {
			System.DateTime startTime = System.DateTime.FromOADate(GetDouble("startVideoEarn1Gem"));
			System.DateTime reactivateTime = System.DateTime.FromOADate(GetDouble("reactivatestartVideoEarn1Gem"));
			
			// Now is passed through OADate, matching the precision of the stored times.
			System.DateTime lastTime = System.DateTime.FromOADate(System.DateTime.Now.ToOADate());
			
			System.TimeSpan elapsed = lastTime.Subtract(startTime);
			System.TimeSpan cooldown = reactivateTime.Subtract(startTime);
			timeLeft = (cooldown - elapsed).TotalSeconds;
			
			TimeWatchAds.text = string.Format("{0:00}", (cooldown - elapsed).Minutes) + ":" + string.Format("{0:00}", (cooldown - elapsed).Seconds);
			TimeWatchAds.gameObject.SetActive(true);
			
			DelayTimePopup.SetActive(true);
			
			// The watch button stays hidden and disabled on every frame the cooldown key exists.
			DisableButton(WatchAdsPopup);
			
			// Once the cooldown expires, the three keys are deleted so this block stops running,
			// and the button and timer visibility are restored.
			if(timeLeft <= 0) {
				DeleteKey("show ads VideoEarn1Gem");
				DeleteKey("startVideoEarn1Gem");
				DeleteKey("reactivatestartVideoEarn1Gem");
				
				GameConstan.watchAds = false;
				
				// active
				EnableButton(WatchAdsPopup);
				
				TimeWatchAds.gameObject.SetActive(false);
				DelayTimePopup.SetActive(false);
				
			}
		}
	}
	
	public void updateCoinGem() {
		txtCoins.text = GameConstan.GetCoin().ToString();
		txtGems.text = GameConstan.GetGem().ToString();
	}
	
	IEnumerator ResetHeart(float time) {
		yield return new WaitForSeconds(time);
		PlayerPrefs.SetInt("PlayerHeart", 5);
		
		// Update heart
		PlayerPrefs.DeleteKey("timeHeart");
		updateHeart();
	}
	
	public void ClickBuyHeart() {
		// The buy panel does not open at five hearts.
		if(GameConstan.GetHeart() == 5) {
			return;
		}
		
		SoundManager.instance.SoundButtonClick();
		buyHeart.SetActive(true);
	}
	
	public void saveTimeAds() {
		// Fixes the cooldown at 5 minutes from now.
		timeToWatchNextAd = System.DateTime.Now.AddMinutes(5);
		SetDouble("startVideoEarn1Gem", System.DateTime.Now.ToOADate());
		SetDouble("reactivatestartVideoEarn1Gem", timeToWatchNextAd.ToOADate());
		PlayerPrefs.SetInt("show ads VideoEarn1Gem", 1);
	}
	
	/// <summary>
	/// Empty or null text reads as 0.0; other text goes to double.Parse, which throws on
	/// non-numeric input.
	/// </summary>
	public static double StringToDouble(string target) {
		if(string.IsNullOrEmpty(target)){
			return 0.0;	
		}
		return double.Parse(target);
	}
	
	static string DoubleToString(double target) {
		// The R format keeps every digit, so OADate values survive the string round trip;
		// PlayerPrefs floats are only single precision.
		return target.ToString("R"); // Roundtrip
	}
	
	public static double GetDouble(string key) {
		return GetDouble(key, 0.0);
	}
	
	/// <summary>
	/// A missing key falls back to the default, which is formatted and then parsed back.
	/// </summary>
	public static double GetDouble(string key, double defaultValue) {
		string defaultStr = DoubleToString(defaultValue);
		return StringToDouble(PlayerPrefs.GetString(key, defaultStr));
	}
	
	public static void SetDouble (string key, double value) {
		PlayerPrefs.SetString(key, DoubleToString(value));
	}
	
	public static void DeleteKey(string key) {
		PlayerPrefs.DeleteKey(key);	
	}
	
	
	private void DisableButton(Button button) {
		// Hides the button's own GameObject, reached through its Image, and disables the Button
		// component.
		button.GetComponent<Image>().gameObject.SetActive(false);
		button.enabled = false;
	}
	
	private void EnableButton(Button button) {
		button.GetComponent<Image>().gameObject.SetActive(true);
		button.enabled = true;
	}
	
	public void gemPopupShow() {
		GameObject popup = Instantiate(Resources.Load("Prefab/GemScreen") as GameObject);
		
		// Parents the new popup under the object named Canvas and resets its local position and
		// scale, placing it at the canvas origin at prefab size.
		popup.transform.parent = GameObject.Find("Canvas").transform;
		popup.transform.localPosition = Vector3.zero;
		popup.transform.localScale = Vector3.one;
	}
	
	public void coinsPopupShow() {
		GameObject popup = Instantiate(Resources.Load("Prefab/CoinScreen") as GameObject);
		
		popup.transform.parent = GameObject.Find("Canvas").transform;
		popup.transform.localPosition = Vector3.zero;
		popup.transform.localScale = Vector3.one;
		
	}
}
