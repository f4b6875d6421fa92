/*
 * Drives main-menu startup. Awake caches the remote plist text in PlayerPrefs once per session and
 * preloads a pause interstitial; Start registers for notifications and runs the version check. The
 * check copies plist values into PlayerPrefs. It then shows an update popup when the remote
 * version is newer; otherwise it shows either a custom popup gated by a stored day, or a menu
 * interstitial. The class also holds Facebook and OneSignal set-up handlers, an unlock-all toggle,
 * and buttons for the new-version popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;
using PlistCS;
using System;

public class MenuController : MonoBehaviour {
	public Text nameBtnUnlockAll;
	public AudioSource audio;
	public GameObject newVersionPopUp;
	public Text version;
	public bool isShowAdsLoading;
	private bool statusBtnUnlockAllLevel = true;
	void Start () {
		GameSetting.RegisterForNotification ();
		checkNewVersion ();

	}
	void Awake()
	{
		// isCompleteDownloadPlist is a static flag on GameSetting, so the download runs once per
		// session and later menu loads reuse the stored text.
		if (!GameSetting.isCompleteDownloadPlist) {
			// The address is read from PlayerPrefs under GameConstan.PATH_PLIST, falling back to
			// GameConstan.LINK_PLIST. The response text is stored under
			// GameConstan.KEY_CONTENT_PLIST.
			PlayerPrefs.SetString (GameConstan.KEY_CONTENT_PLIST, new WWW (PlayerPrefs.GetString (GameConstan.PATH_PLIST, GameConstan.LINK_PLIST)).text);
			GameSetting.isCompleteDownloadPlist = true;
		}
		AdsController.instance.AdMobLoadInter (AdsController.AdLocation.Pause);
	}

	/// <summary>
	/// Returns true only when newVersion is higher. Dotted parts are compared as integers from the
	/// left, up to the shorter list's length, and the first unequal part decides. "1.2.3" against
	/// "1.3" is true at the second part; "1.2" against "1.2.1" compares two equal parts and is
	/// false. A non-numeric part makes int.Parse throw.
	/// </summary>
	bool compareString(string oldVersion, string newVersion)
	{
		bool returnValue = false;
		string[] oldList = oldVersion.Split ('.');
		string[] newList = newVersion.Split ('.');
		// All three branches run the same comparison loop and differ only in taking the shorter
		// list's length as the bound.
		if (oldList.Length == newList.Length) {
			for (int i = 0; i < newList.Length; i++) {
				if (int.Parse (newList [i].ToString ()) > int.Parse (oldList [i].ToString ())) {
					returnValue = true;
					break;
				}
				else if (int.Parse (newList [i].ToString ()) < int.Parse (oldList [i].ToString ())) {
					returnValue = false;
					break;
				}
			}
		} else if (oldList.Length < newList.Length) {
	
			for (int i = 0; i < oldList.Length; i++) {
				if (int.Parse (newList [i].ToString ()) > int.Parse (oldList [i].ToString ())) {
					returnValue = true;
					break;
				} 
				else if (int.Parse (newList [i].ToString ()) < int.Parse (oldList [i].ToString ())) {
					returnValue = false;
					break;
				}
			}

		} else {
			for (int i = 0; i < newList.Length; i++) {
				if (int.Parse (newList [i].ToString ()) > int.Parse (oldList [i].ToString ())) {
					returnValue = true;
					break;
				} 
				else if (int.Parse (newList [i].ToString ()) < int.Parse (oldList [i].ToString ())) {
					returnValue = false;
					break;
				}
			}
		}

		return returnValue;
	}




	void checkNewVersion(){
		// The cast throws if the plist root is not a string-keyed dictionary, and each dict lookup
		// throws KeyNotFoundException if that key is absent.
		Dictionary<string, object> dict = (Dictionary<string, object>)Plist.readPlistSource (PlayerPrefs.GetString ("KEY_CONTENT_PLIST"));
		PlayerPrefs.SetString ("custom_popup_name", dict ["custom_popup_name"].ToString ());
		PlayerPrefs.SetString ("custom_popup_text", dict ["custom_popup_text"].ToString ());
		PlayerPrefs.SetString ("custom_popup_url", dict ["custom_popup_url"].ToString ());
		PlayerPrefs.SetString ("CanshowCustomPopup", dict ["CanshowCustomPopup"].ToString ());
		Debug.LogError ("Can RATE:::" + dict ["custom_popup_url"].ToString ());
		PlayerPrefs.SetString ("Version", dict ["Version"].ToString ());
		PlayerPrefs.SetString ("TestModeBuild", dict ["TestModeBuild"].ToString ());
		PlayerPrefs.SetString ("TestModeVersion", dict ["TestModeVersion"].ToString ());
		string TestModeBuildString = PlayerPrefs.GetString ("TestModeBuild");
		string TestModeVersionString = PlayerPrefs.GetString ("TestModeVersion");
		// The test-mode popup opens when the remote test version equals this build's version and
		// the test build value equals a fixed string. This is independent of the update branch
		// below.
		if (TestModeVersionString == Application.version && TestModeBuildString == "7") {
			newVersionPopUp.SetActive (true);
		}
		// A newer remote Version shows the force-update popup when ForceUpdate is exactly "YES",
		// and the ask popup otherwise. No interstitial is shown on this path.
		if (compareString (Application.version, PlayerPrefs.GetString ("Version"))) {
			if (dict ["ForceUpdate"].ToString () != "YES") {
				Debug.Log ("Ask update.....");
				GameSetting.showHasNewVersionAskToUpdatePopup ();
			} else {
				
				Debug.Log ("Force update.....");
				GameSetting.showHasNewVersionForceUpdatePopup ();
			}
		} else {
			if (PlayerPrefs.GetString ("CanshowCustomPopup") == "YES") {
				// Only the day of the month is saved and compared, and a different day clears
				// ShowCustomPopUpInday. While that key is absent, the custom popup shows and
				// today's day is saved; otherwise the menu interstitial is shown.
				int currentDay = System.DateTime.Now.Day;
				if (currentDay != PlayerPrefs.GetInt("ShowCustomPopUp"))
				{
					PlayerPrefs.DeleteKey("ShowCustomPopUpInday");
				}
				if (!PlayerPrefs.HasKey ("ShowCustomPopUpInday")) {
					Debug.Log ("show custom popup in here---------------------");
					GameSetting.customPopup (PlayerPrefs.GetString ("custom_popup_name"), PlayerPrefs.GetString ("custom_popup_text"), PlayerPrefs.GetString ("custom_popup_url"));
					PlayerPrefs.SetInt ("ShowCustomPopUp", currentDay);
				} else {
					showAdsOnMenu ();

				}
			} else
			{
				showAdsOnMenu ();
			}
		}


		// The version label is optional; if it is unassigned, no text is set.
		if (version) {
			version.text = "Version " + Application.version;
		}
	}
	void showAdsOnMenu()
	{
		// Re-parses the stored plist rather than reusing checkNewVersion's dictionary. Ads show
		// only when AdsOnMenu is exactly "ON".
		Dictionary<string, object> dict = (Dictionary<string, object>)Plist.readPlistSource (PlayerPrefs.GetString ("KEY_CONTENT_PLIST"));
		PlayerPrefs.SetString ("AdsOnMenu", dict ["AdsOnMenu"].ToString ());
		if (PlayerPrefs.GetString ("AdsOnMenu") == "ON") {
			AdsController.instance.ShowAdMobInter (AdsController.AdLocation.Loading);
		}
	}
	/// <summary>
	/// Facebook initialisation callback. It activates the app, sets the share dialog to automatic
	/// mode, logs an activation event with value 1, and requests deferred app-link data, which is
	/// delivered to CallBack.
	/// </summary>
	void OnInitComplete()
	{
		string logMessage = string.Format(
			"OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
			FB.IsLoggedIn,
			FB.IsInitialized);
		FB.ActivateApp ();
		FB.Mobile.ShareDialogMode = ShareDialogMode.AUTOMATIC;
		Dictionary<string, object> fbApp = new Dictionary<string, object>();  
		fbApp["app_activated"] = "FBActivated";  
		FB.LogAppEvent("fb_mobile_activate_app",1.0f, fbApp); 
		FB.Mobile.FetchDeferredAppLinkData(CallBack);
	}
	void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Success Response: OnHideUnity Called " + isGameShown);
	}
	void CallBack(IAppLinkResult result)
	{
		if (result.Error == null && result.TargetUrl != null)
		{ 
		}
	}


	public void OneSignalInit ()
	{
		// Both notification handlers are registered on the builder chain before EndInit finishes
		// the set-up.
		OneSignal.StartInit ("YOUR_ONESIGNAL_APP_ID", null)
			.HandleNotificationReceived(HandleNotificationReceived)
			.HandleNotificationOpened (HandleNotificationOpened)
			.EndInit ();
	}
	private static void HandleNotificationReceived(OSNotification notification) {
		OSNotificationPayload payload = notification.payload;
		string message = payload.body;

		print ("GameControllerExample:HandleNotificationReceived: " + message);

	}

	public static void HandleNotificationOpened(OSNotificationOpenedResult result) {
		OSNotificationPayload payload = result.notification.payload;
		Dictionary<string, string> additionalData = payload.additionalData;
		string message = payload.body;
		string actionID = result.action.actionID;
		if (additionalData != null && additionalData.ContainsKey ("Coins")) {

		}
		if (actionID != null) {
		}
	}
	public void ClickUnlock()
	{
		// The flag starts true, so the first click turns it false, labels the button "Close All
		// Level" and sets GameSetting.unlock_all_level to true. A second click reverts both.
		statusBtnUnlockAllLevel = !statusBtnUnlockAllLevel;
		if (statusBtnUnlockAllLevel) 
		{
			nameBtnUnlockAll.text="Unlock All Level";
			GameSetting.unlock_all_level = false;
		} else {
			nameBtnUnlockAll.text="Close All Level";
			GameSetting.unlock_all_level = true;
		}
	}
	public void cancelButton()
	{
		SoundManager.instance.SoundButtonClick ();
		// The null check lets this handler run in scenes that have no new-version popup assigned.
		if (newVersionPopUp) {
			newVersionPopUp.SetActive (false);
		}
	}
	public void openNewVersionFromAppStore()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.fenroza.HamburgerFever");
	}
	IEnumerator playMusic()
	{
		// The music starts 0.1 s after the coroutine begins.
		yield return new WaitForSeconds (0.1f);
		audio.Play ();
	}

}
