/*
 * Runs a popup offering gems for watching an ad. It scales in when enabled. Its video button shows
 * a rewarded ad when online, or swaps to the no-internet popup otherwise. On reward, it sets
 * GameConstan and RewardPopUp static fields, hides itself, opens the reward popup and disables the
 * video button. Static helpers store doubles in PlayerPrefs as round-trip strings.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WatchAd : MonoBehaviour {

	public GameObject ReWardPopUp;
	public GameObject NoInternet;
	public GameObject DelayTimePopup;
	public Text TimeWatchAds;
	DateTime timeToWatchNextAd;
	public Button WatchAdsPopup;
	double timeLeft;

	void OnEnable () {
		// setUseEstimatedTime makes the tween run on real time rather than scaled game time.
		LeanTween.scale(this.gameObject,Vector3.one,0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
		SoundManager.instance.SoundButtonClick ();

	}

	void Start () {

	}

	void Update() {
	}


	public void WatchVideo()
	{
		SoundManager.instance.SoundButtonClick ();
		if (this.gameObject)
		{
			Debug.Log("it's show ads here");
			if (SkeletonIRVExample.HasInternet ()) {
				// The reward method is referred to by its name as a string, so renaming
				// RewardGemForVideo breaks this link.
				AdsController.instance.ShowAdMobRewarded (this.gameObject, "RewardGemForVideo");
			} else {
				ContentInternet ();
				print ("no internet");
			}
		}
	}
	void RewardGemForVideo()
	{
		GameConstan.isGemReward = true;
		GameConstan.isHeartReward = false;
		// Deactivating the object does not stop this method, so the remaining lines still run.
		this.gameObject.SetActive(false);
		RewardPopUp.isGemVideo = true;
		// The amount is the plist value under the GameConstan.numberGemReward key; int.Parse
		// throws if that value is not an integer.
		RewardPopUp.numberReward = int.Parse (GameSetting.getValueFromKeyInPlist (GameConstan.numberGemReward));
		GameConstan.coinChoose = false;
		ReWardPopUp.SetActive(true);
		GameConstan.Earn1GemVideo=true;
		DisableButton(WatchAdsPopup);
	}
	void ContentInternet()
	{
		gameObject.SetActive (false);
		GameSetting.showNoInternetPopup ();
	}
	public void saveTimeAds()
	{

	}
	public void Closed()
	{
		LeanTween.scale(this.gameObject,Vector3.zero,0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=> {
			this.gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed ();
	}


	void DisableButton(Button  button)
	{
		// The Image is fetched from the button itself, so this hides the button's whole GameObject
		// as well as disabling its Button component.
		button.GetComponent<Image> ().gameObject.SetActive (false);
		button.enabled = false;
	}


	void EnableButton(Button  button)
	{
		button.GetComponent<Image> ().gameObject.SetActive (true);
		button.enabled = true;
	}

	public static double StringToDouble(string target)
	{
		// Null or empty text gives 0. Any other text goes to double.Parse, which throws if it is
		// not a number.
		if(string.IsNullOrEmpty(target))
		{
			return 0;
		}
		else
		{
			return double.Parse(target);
		}
	}

	/// <summary>
	/// Double to string.
	/// </summary>
	/// <param name="target">Target.</param>
	static string DoubleToString(double target)
	{
		return target.ToString("R"); // R 格式返回的字符最长
	}

	/// <summary>
	/// Gets the double.
	/// </summary>
	/// <returns>The double.</returns>
	/// <param name="key">Key.</param>
	public static double GetDouble(string key)
	{
		// 默认值为 0
		return GetDouble(key, 0d);
	}

	/// <summary>
	/// Gets the double.
	/// </summary>
	/// <returns>The double.</returns>
	public static double GetDouble(string key, double defaultValue)
	{
		// The default is formatted to a string so that a missing key and a stored value pass
		// through the same parse. A missing key with default 0 yields the string "0" and then the
		// value 0.
		string defaultStr = DoubleToString (defaultValue);
		return StringToDouble( PlayerPrefs.GetString(key, defaultStr) );
	}

	/// <summary>
	/// Sets the double.
	/// </summary>
	public static void SetDouble(string key, double value)
	{
		// PlayerPrefs has no double type, so the value is stored as a string. The round-trip
		// format lets GetDouble read back the same value.
		PlayerPrefs.SetString(key, DoubleToString(value) );
	}
	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey (key);
	}

} 
