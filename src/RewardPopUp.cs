using UnityEngine;
using UnityEngine.UI;

public class RewardPopUp : MonoBehaviour
{
    public static bool isCoin, isGemVideo, IsHeartVideo;
    public static int numberReward;
    public Text textNumber;
    public GameObject iconCoin, iconGem;
    public static RewardPopUp intance;

    void OnEnable()
    {
        intance = this;
        LeanTween.scale(gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
        SoundManager.instance.SoundButtonClick();
        // The coin or gem choice is read from GameConstan on each enable, so Start only repeats it
        // for the first showing.
        isCoin = GameConstan.coinChoose;
        textNumber.text = numberReward + "";
        if (isCoin)
        {
            iconCoin.SetActive(true);
            iconGem.SetActive(false);
            textNumber.text = "x " + numberReward;
        }
        else
        {
            iconCoin.SetActive(false);
            iconGem.SetActive(true);
            textNumber.text = "x " + numberReward;
        }
    }
    void Start()
    {
        if (isCoin)
        {
            iconCoin.SetActive(true);
            iconGem.SetActive(false);
            textNumber.text = "x " + numberReward;
        }
        else
        {
            iconCoin.SetActive(false);
            iconGem.SetActive(true);
            textNumber.text = "x " + numberReward;
        }
    }
    public void ClosedPopup()
    {
        // After a gem video reward the map's top bar is told the popup closed (it starts the 5 minute
        // wait), and the flag is cleared so it fires once.
        if (isGemVideo)
        {
            GameConstan.ClosePopupEarn1GemVideo = true;
            isGemVideo = false;
        }
        // The reward is granted on close, not on display, so destroying the popup another way
        // grants nothing.
        if (isCoin)
        {
            GameConstan.AddCoin(numberReward);
        }
        else
        {
            GameConstan.AddGem(numberReward);
        }
        // Set on every close, whichever reward was shown.
        PlayerPrefs.SetInt("isReward5GemFB",1);
		LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
			gameObject.SetActive (false);
		});
        SoundManager.instance.Sound_CollectGem();
        // The listener volume may have been muted during the ad, so it is restored here.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
    }
}
