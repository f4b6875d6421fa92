/*
 * Drives the in-level top bar HUD. Start sets the static instance, fills the customer and coin
 * labels and picks icons from GameSetting.isFinish; Update drains the timer bar each frame unless
 * the gold popup or a tutorial holds it. Other scripts call the update methods after changing
 * GameSetting counters: updateProgressCoin, updateProgressGem or updateProgressHeart recompute the
 * star bar and stars, updateProcess fills the customer bar, and caculatorXP advances the XP level
 * kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour {

	public Text txtXP;
	public Text txtCoins;
	public Text txtCoinsXP;
	// so khach hang
	public Text txtCUS_NUM;
	// Nhiem vu hang ngay
	public Text txtMISSION;
	
	public int idXP;
	
	public Image imgCoin;
	public Image imgXP;
	public Image iconCoins;
	public Image iconFinish;
	// Star
	public Image imgStar1;
	public Image imgStar2;
	public Image imgStar3;
	public Text txtTimer;
	
	[SerializeField] private GameObject IconTimer = null;
	[SerializeField] private GameObject IconCus = null;
	[SerializeField] private GameObject bg_iconFinish = null;
	[SerializeField] private Image imgTimeProccess = null;
	[SerializeField] private Image imgNumberCustomer = null;
	[SerializeField] private GameObject misson = null;
	[SerializeField] private GameObject goldPopup = null;
	[SerializeField] private GameObject missonButton = null;
	[SerializeField] private GameObject pasueButton = null;
	
	/// <summary>
	/// Set in Start, so it is still null for any caller that runs before this object's Start.
	/// </summary>
	public static TopBar instance = null;
	
	/// <summary>
	/// Seconds the timer bar takes to empty; copied from GameSetting.TIME_LEVEL in Start and set to
	/// 30 by updateProcessTimer.
	/// </summary>
	private float timeLevel;
	
	/// <summary>
	/// Customers served so far; updateProcess divides it by GameSetting.CUS_NUM to fill the
	/// customer bar.
	/// </summary>
	public int numberCus = 0;

	void Start () {
		
		// thời gian đồng hồ
		timeLevel = GameSetting.TIME_LEVEL;
		
		// The pause button gets its pause sprite only when this 4.5 second scale of the gold popup
		// to full size completes.
		LeanTween.scale(goldPopup, Vector3.one, 4.5f).setOnComplete(() => {
			pasueButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/btn-pause");
		});
		
		instance = this;
			
		txtCUS_NUM.text = GameSetting.CUS_NUM.ToString();
		
		// The label starts at zero against the first star goal; the update methods later rewrite
		// it with the current counter.
		txtCoins.text = "0/" + GameSetting.STAR1.ToString();
		
		// Each GameSetting.isFinish value selects the HUD for one level goal type: a timer icon
		// instead of the customer icon, a heart or dish counter icon, and an extra goal badge.
		// Values not listed keep the prefab defaults.
		switch (GameSetting.isFinish) {
			
			case 1:
				
				bg_iconFinish.gameObject.SetActive(false);
				break;
			
			case 2:
				IconCus.SetActive(false);
				IconTimer.SetActive (true);
				break;
			
			case 3:
				iconCoins.sprite = Resources.Load<Sprite>("Icon/heart");
			
				break;
			
			// 4
			case 4:
				iconCoins.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
				
				break;
			
			// 5
			case 5:
				bg_iconFinish.gameObject.SetActive(true);
				iconFinish.sprite = Resources.Load<Sprite>("Icon/no-angry");
				break;
			
			// 6
			case 6:
				IconCus.SetActive(false);
				IconTimer.SetActive (true);
				bg_iconFinish.gameObject.SetActive(true);
				iconFinish.sprite = Resources.Load<Sprite>("Icon/no-fire");
				break;
			
			// 7
			case 7:
				IconCus.SetActive(false);
				IconTimer.SetActive (true);
				bg_iconFinish.gameObject.SetActive(true);
				iconFinish.sprite = Resources.Load<Sprite>("Icon/icontr");
				break;
			
			// 8
			case 8:
				IconCus.SetActive(false);
				IconTimer.SetActive (true);
				bg_iconFinish.gameObject.SetActive(true);
				iconFinish.sprite = Resources.Load<Sprite>("Icon/no-angry");
				break;
			
			// 9
			case 9:
				bg_iconFinish.gameObject.SetActive(true);
				iconFinish.sprite = Resources.Load<Sprite>("Icon/icontr");
				break;
			
			// 10
			case 10:
				
				IconCus.SetActive(false);
				IconTimer.SetActive (true);
				iconCoins.sprite = Resources.Load<Sprite>("Icon/heart");
				break;
			
			// 11
			case 11:
				bg_iconFinish.gameObject.SetActive(true);
				iconFinish.sprite = Resources.Load<Sprite>("Icon/no-fire");
				break;
			
			// 12
			case 12:
				
				bg_iconFinish.gameObject.SetActive(true);
				
				iconCoins.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
				
				iconFinish.sprite = Resources.Load<Sprite>("Icon/icontr");
				break;
			
			// 13
			case 13:
				bg_iconFinish.gameObject.SetActive(true);
				iconCoins.sprite = Resources.Load<Sprite>("Icon/heart");
				iconFinish.sprite = Resources.Load<Sprite>("Icon/no-angry");
				break;
			
			// 14
			case 14:
				bg_iconFinish.gameObject.SetActive(true);
				iconCoins.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
				iconFinish.sprite = Resources.Load<Sprite>("Icon/no-angry");
				break;
			
			// 15
			case 15:
				
				IconTimer.SetActive (true);
				
				bg_iconFinish.gameObject.SetActive(true);
			
				iconCoins.sprite = Resources.Load<Sprite>("Icon/heart");
				
				iconFinish.sprite = Resources.Load<Sprite>("Icon/icontr");
				
				break;
		}	
	}
	
	void Update() {
		if(GameSetting.TIME_LEVEL > 0) {
			// The timer stops while the gold popup is shown or a tutorial runs.
			if(!GameManage.instance.goldPopup.active) {
				if(!TutorialController.isTutorial) {
					// Removes deltaTime/timeLevel each frame, so a full bar empties after
					// timeLevel seconds of running time; with timeLevel 60 it loses 1/60 of its
					// length each second.
					imgTimeProccess.fillAmount -= (1 / timeLevel) * Time.deltaTime;
				}
			}
		}
	}
	
	public void updateProcessTimer() {
		// Refills the timer bar and restarts it as a 30 second countdown; Update also needs
		// TIME_LEVEL above zero to keep draining.
		imgTimeProccess.fillAmount = 1;
		timeLevel = 30f;	
		GameSetting.TIME_LEVEL = 30;
	}
	
	public void updateProcess() {
		// Float division gives the served fraction; for example, 3 of 10 customers fills 0.3 of
		// the bar.
		imgNumberCustomer.fillAmount = (float)(numberCus) / (float)(GameSetting.CUS_NUM);
	}
	
	public void missonClick() {
		// The click is ignored while the gold popup is up, so the mission panel cannot open over
		// it.
		if(goldPopup.activeInHierarchy) {
			return;
		}
		misson.SetActive(true);
	}
	
	/// <summary>
	/// Levels up at most once per call, when currentXP passes currentLevel*50; the label then shows
	/// XP gained into the new level. Example: at saved level 2, a currentXP of 120 exceeds 100, so
	/// the level becomes 3, the label reads 20/150 and GameSetting.Current_XP is set to 20. At
	/// exactly 100 there is no level-up, and the label shows 100/100.
	/// </summary>
	public void caculatorXP(int currentXP) {
		int pointXP = 50; // cứ 50XP là được lên cấp
		
		int currentLevel = PlayerPrefs.GetInt("levelxp", 1);
		
		if(currentXP > (currentLevel * pointXP)) {
			currentLevel++;
			PlayerPrefs.SetInt("levelxp", currentLevel);
			txtCoinsXP.text = (currentXP - (currentLevel - 1) * pointXP) + "/" + (currentLevel * pointXP);
			GameSetting.Current_XP = currentXP - (currentLevel - 1) * pointXP;
		} else {
			txtCoinsXP.text = currentXP + "/" + (currentLevel * pointXP);
		}
		
		// Reads the level back from PlayerPrefs, so the label matches the stored value after any
		// increment above.
		txtXP.text = PlayerPrefs.GetInt("levelxp", 1).ToString();
	}
	
	public void updateProgressCoin() {
		// Only these goal types track coins; for any other isFinish value the call changes
		// nothing.
		switch (GameSetting.isFinish) {
			case 1:
			case 2:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 11:
			
				
				
				// The bar is split by star goals: 0 to STAR1 fills 0 to 0.6, STAR1 to STAR2 fills
				// 0.6 to 0.75, STAR2 to STAR3 fills 0.75 to 0.9, and from STAR3 on the fill is
				// coins/STAR3, which is at least 1. Example with goals 100, 200 and 300 and 150
				// coins: 0.6 + 50*0.15/100 = 0.675.
				if(GameSetting.Current_Coins >= GameSetting.STAR1 && GameSetting.Current_Coins < GameSetting.STAR2) {
					imgStar1.sprite = Resources.Load<Sprite>("StarFull");
					imgCoin.fillAmount = 0.6f + ((GameSetting.Current_Coins - GameSetting.STAR1) * 0.15f / (GameSetting.STAR2 - GameSetting.STAR1));
					iTween.ShakeRotation(instance.imgStar1.gameObject, iTween.Hash("z", 25, "time", 0.75f));
					// Every call that lands in a star band spawns a new StarPartical under that
					// star, so repeated updates within one band add one effect each.
					GameObject partical = Instantiate(Resources.Load("StarPartical") as GameObject);
					partical.transform.SetParent(imgStar1.transform);
					partical.transform.localScale = Vector3.one;
					partical.transform.localPosition = Vector3.zero;
					
				} else if(GameSetting.Current_Coins >= GameSetting.STAR2 && GameSetting.Current_Coins < GameSetting.STAR3) {
					imgStar1.sprite = Resources.Load<Sprite>("StarFull");
					imgStar2.sprite = Resources.Load<Sprite>("StarFull");
					imgCoin.fillAmount = 0.75f + ((GameSetting.Current_Coins - GameSetting.STAR2) * 0.15f / (GameSetting.STAR3 - GameSetting.STAR2));
					iTween.ShakeRotation(imgStar2.gameObject, iTween.Hash("z", 25, "time", 0.75f));
								
					GameObject partical = Instantiate(Resources.Load("StarPartical") as GameObject);
					partical.transform.SetParent(imgStar2.transform);
					partical.transform.localScale = Vector3.one;
					partical.transform.localPosition = Vector3.zero;
					
				} else if(GameSetting.Current_Coins >= GameSetting.STAR3) {
					imgStar1.sprite = Resources.Load<Sprite>("StarFull");
					imgStar2.sprite = Resources.Load<Sprite>("StarFull");
					imgStar3.sprite = Resources.Load<Sprite>("StarFull");
					imgCoin.fillAmount = (float)GameSetting.Current_Coins / (float)GameSetting.STAR3;
					iTween.ShakeRotation(imgStar3.gameObject, iTween.Hash("z", 25, "time", 0.75f));
					
					GameObject partical = Instantiate(Resources.Load("StarPartical") as GameObject);
					partical.transform.SetParent(imgStar3.transform);
					partical.transform.localScale = Vector3.one;
					partical.transform.localPosition = Vector3.zero;
					
				} else {
					imgCoin.fillAmount = (float)GameSetting.Current_Coins * 0.6f / (float)GameSetting.STAR1;
				}
				
				
				// Negative totals are reset to zero before the label is built; the fill above was
				// already set from the unclamped value.
				if(GameSetting.Current_Coins <= 0) { 
					GameSetting.Current_Coins = 0;
				}
				
				// The label always shows progress against the first star goal, even after later
				// stars are reached.
				txtCoins.text = GameSetting.Current_Coins.ToString() + "/" + GameSetting.STAR1.ToString();
				
				break;
				
				
				
		}
	}
	
	// Cập nhật thêm Gems
	public void updateProgressGem() {
		// Follows the same banded fill and star rules as updateProgressCoin, driven by
		// Current_Gems, but without the shake and particle effects.
		if(GameSetting.Current_Gems >= GameSetting.STAR1 && GameSetting.Current_Gems < GameSetting.STAR2) {
			imgStar1.sprite = Resources.Load<Sprite>("StarFull");
			imgCoin.fillAmount = 0.6f + ((GameSetting.Current_Gems - GameSetting.STAR1) * 0.15f / (GameSetting.STAR2 - GameSetting.STAR1));
		} else if(GameSetting.Current_Gems >= GameSetting.STAR2 && GameSetting.Current_Gems < GameSetting.STAR3) {
			imgStar1.sprite = Resources.Load<Sprite>("StarFull");
			imgStar2.sprite = Resources.Load<Sprite>("StarFull");
			imgCoin.fillAmount = 0.75f + ((GameSetting.Current_Gems - GameSetting.STAR2) * 0.15f / (GameSetting.STAR3 - GameSetting.STAR2));
		} else if(GameSetting.Current_Gems >= GameSetting.STAR3) {
			imgStar1.sprite = Resources.Load<Sprite>("StarFull");
			imgStar2.sprite = Resources.Load<Sprite>("StarFull");
			imgStar3.sprite = Resources.Load<Sprite>("StarFull");
			imgCoin.fillAmount = (float)GameSetting.Current_Gems / (float)GameSetting.STAR3;
		} else {
			imgCoin.fillAmount = (float)GameSetting.Current_Gems * 0.6f / (float)GameSetting.STAR1;
		}
		
		if(GameSetting.Current_Gems <= 0) { 
			GameSetting.Current_Gems = 0;
		}
		
		txtCoins.text = GameSetting.Current_Gems.ToString() + "/" + GameSetting.STAR1.ToString();
	}
	
	// nhiem vu
	public void updateProgressHeart() {
		// Uses the same bands again for Current_Heart; unlike the coin and gem versions, no clamp
		// to zero is applied.
		if(GameSetting.Current_Heart >= GameSetting.STAR1 && GameSetting.Current_Heart < GameSetting.STAR2) {
			imgStar1.sprite = Resources.Load<Sprite>("StarFull");
			imgCoin.fillAmount = 0.6f + ((GameSetting.Current_Heart - GameSetting.STAR1) * 0.15f / (GameSetting.STAR2 - GameSetting.STAR1));
		} else if(GameSetting.Current_Heart >= GameSetting.STAR2 && GameSetting.Current_Heart < GameSetting.STAR3) {
			imgStar1.sprite = Resources.Load<Sprite>("StarFull");
			imgStar2.sprite = Resources.Load<Sprite>("StarFull");
			imgCoin.fillAmount = 0.75f + ((GameSetting.Current_Heart - GameSetting.STAR2) * 0.15f / (GameSetting.STAR3 - GameSetting.STAR2));
		} else if(GameSetting.Current_Heart >= GameSetting.STAR3) {
			imgStar1.sprite = Resources.Load<Sprite>("StarFull");
			imgStar2.sprite = Resources.Load<Sprite>("StarFull");
			imgStar3.sprite = Resources.Load<Sprite>("StarFull");
			imgCoin.fillAmount = (float)GameSetting.Current_Heart / (float)GameSetting.STAR3;
		} else {
			imgCoin.fillAmount = (float)GameSetting.Current_Heart * 0.6f / (float)GameSetting.STAR1;
		}
		
		txtCoins.text = GameSetting.Current_Heart.ToString() + "/" + GameSetting.STAR1.ToString();
	}
	
	public void updateProcessXP(int number) {
		
	}
	
}
