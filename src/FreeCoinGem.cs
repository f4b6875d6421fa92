using UnityEngine;

/// <summary>
/// Free coins or gems panel (Prefab/FreeCoinGem): GameConstan.coinChoose tells which; a rewarded
/// video opens the reward popup.
/// </summary>
public class FreeCoinGem : MonoBehaviour {

	public static FreeCoinGem instance;
	public GameObject ReWardPopUp;

	void OnEnable () {
		instance = this;
	}

	public void WatchVideo () {
		SoundManager.instance.SoundButtonClick ();
		GameConstan.watchRewardVideoAds (gameObject);
	}

	// Called by name by the ad controller once the video has been watched.
	void RewardCallBack () {
		showPopup ();
	}

	public void showPopup () {
		RewardPopUp.numberReward = int.Parse (GameSetting.getValueFromKeyInPlist (GameConstan.coinChoose ? GameConstan.numberCoinReward : GameConstan.numberGemReward));
		ReWardPopUp.SetActive (true);
	}

	public void Closed () {
		SoundManager.instance.SoundButtonClosed ();
		Destroy (gameObject);
	}
}
