/*
 * Opens the boost shop panel with a click sound and a 0.2 s ease-out-back scale to full size. Once
 * "is_buy_life" is 1 it also shows the heart count and hides the buy-life button. closeBoostShop
 * shrinks the panel and deactivates it when the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;


public class BoostShopControler : MonoBehaviour {

	public GameObject btnBuy;
	public Text numberHeart;
	

	void OnEnable ()
	{
		SoundManager.instance.SoundButtonClick ();
		// With setUseEstimatedTime the tween runs on real time, so it still plays when
		// Time.timeScale is zero.
		LeanTween.scale(this.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
		
		if (PlayerPrefs.GetInt ("is_buy_life") == 1)
		{
			numberHeart.text = "" + GameConstan.GetHeart ();
			btnBuy.SetActive(false);
		}
		
		
	}

	public void closeBoostShop ()
	{
		SoundManager.instance.SoundButtonClosed ();
		LeanTween.scale (gameObject, Vector3.zero, 0.2f).setUseEstimatedTime (true).setEase (LeanTweenType.easeInBack).setOnComplete (() => {
			this.gameObject.SetActive (false);	
		});
	}
}
