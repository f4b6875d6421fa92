/*
 * Coin and gem purchase panel; it requires an InternetReachabilityVerifier on the same object.
 * Without internet it shows the not-enough-gem or not-enough-coin notice, chosen by isGemPopup,
 * and hides itself at once. Otherwise it sets GameSetting.is_IAP_Screen and scales in. It hides
 * the starter pack button once "is_buy_starter_pack" is 1, and Update repeats that check every
 * frame so the button disappears right after a purchase. ClosedPopup clears the flag and destroys
 * the panel in a level or tweens it away on the map. The remaining methods redraw the top bar or
 * spawn prefab panels as children.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(InternetReachabilityVerifier))]
public class BuyCoinGem : MonoBehaviour {
	public GameObject starterPack;
	public GameObject starterPackBtn;

	public GameObject freePanel;
	public bool isGemPopup;


	void OnEnable ()
	{
		SoundManager.instance.SoundButtonClick ();

		// Zeroing the scale before hiding means the next enable starts its pop-in from nothing.
		if (!SkeletonIRVExample.HasInternet () && isGemPopup)
		{
			GameSetting.PopupNotEnoughGem ();
			this.transform.localScale = Vector3.zero;
			this.gameObject.SetActive (false);
			return;
		}
		else if (!SkeletonIRVExample.HasInternet () && !isGemPopup)
		{
			GameSetting.PopupNotEnoughCoin ();
			this.transform.localScale = Vector3.zero;
			this.gameObject.SetActive (false);
			return;
		}

		GameSetting.is_IAP_Screen = true;
		LeanTween.scale(this.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
		SoundManager.instance.SoundButtonClick ();
		
		if (PlayerPrefs.GetInt ("is_buy_starter_pack") == 1  && starterPackBtn)
			starterPackBtn.SetActive (false);
	}

	void Update ()
	{
		// Polling PlayerPrefs here hides the button as soon as the key becomes 1 while the panel
		// is still open.
		if (starterPackBtn && starterPackBtn.active && PlayerPrefs.GetInt ("is_buy_starter_pack") == 1 && starterPackBtn) 
		{
			starterPackBtn.SetActive (false);
		}
		
	}

	public void ClosedPopup ()
	{
		GameSetting.is_IAP_Screen = false;

		// A live GameManage instance decides between the level-scene close path and the map tween
		// below.
		if (GameManage.instance)
		{
			// The customer buy dialog that is active in the hierarchy gets its unit scale back;
			// otherwise the timed one does.
			if (GameManage.instance._CusBuy.activeInHierarchy)
				GameManage.instance._CusBuy.transform.localScale = Vector3.one;
			else
				GameManage.instance._CusBuyTime.transform.localScale = Vector3.one;
			Destroy (this.gameObject);
			
			transform.localScale = Vector3.zero;
			
		}
		else
		{
			// On the map the popup shrinks first and is hidden when the tween ends, so that it opens again.
			LeanTween.scale (gameObject, Vector3.zero, 0.2f).setUseEstimatedTime (true).setEase (LeanTweenType.easeInBack).setOnComplete (() => {
				this.gameObject.SetActive (false);		
			});
		}
		SoundManager.instance.SoundButtonClosed ();
	}
	
	/// <summary>
	/// Both add methods only redraw the top bar totals, and only when a map top bar exists.
	/// </summary>
	public void addMoreCoin ()
	{
		if (TopBarMap.instance)
			TopBarMap.instance.updateCoinGem ();
	}
	
	public void addMoreGem ()
	{
		if (TopBarMap.instance)
			TopBarMap.instance.updateCoinGem ();
	}
	
	public void activeStarterPack(){
		SoundManager.instance.SoundButtonClick ();

		starterPack.SetActive (true);
	}

	public void FreeCoinGemShowGem ()
	{
		// gemChoose and coinChoose are set as an exclusive pair before the FreeCoinGem panel is
		// created.
		GameConstan.gemChoose = true;
		GameConstan.coinChoose = false;
		
		GameObject _freePanel = Instantiate (Resources.Load ("Prefab/FreeCoinGem")) as GameObject;
		// SetParent followed by a zero local position and unit scale centres the new panel over
		// this one.
		_freePanel.transform.SetParent (this.transform);
		_freePanel.transform.localPosition = Vector3.zero;
		_freePanel.transform.localScale = Vector3.one;
		
	}

	public void FreeCoinGemShowCoins ()
	{
		GameConstan.coinChoose = true;
		GameConstan.gemChoose = false;
		GameObject _freePanel = Instantiate (Resources.Load ("Prefab/FreeCoinGem")) as GameObject;
		_freePanel.transform.SetParent (this.transform);
		_freePanel.transform.localPosition = Vector3.zero;
		_freePanel.transform.localScale = Vector3.one;
		
	}
	
	public void StartterPackShow ()
	{
		// The starter pack prefab is spawned as a child on each call and centred at unit scale
		// like the free panels.
		GameObject _starterPack = Instantiate (Resources.Load ("Prefab/StarterPack")) as GameObject;
		_starterPack.transform.SetParent (this.transform);
		_starterPack.transform.localPosition = Vector3.zero;
		_starterPack.transform.localScale = Vector3.one;
	}
}
