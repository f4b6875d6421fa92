/*
 * Runs one upgrade popup. OnEnable slides it in. Upgrade checks the item's level cap and the
 * player's coins and gems, then raises the level, saves it and charges the price. _typeName
 * chooses which level field and PlayerPrefs key are touched, and the two pan types also store
 * setNew as the new cook time. A successful buy refreshes the top bar and every upgrade item,
 * pulses the item whose idProduct matches idProductItem and adds a star to it, then shrinks the
 * popup away. A failed buy opens a coin or gem shop popup unless a tutorial is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetInfoProduct : MonoBehaviour {

	/// <summary>
	/// Selects which upgrade this popup buys. A type with no case in Upgrade buys nothing and goes
	/// to the failure branch.
	/// </summary>
	public Product_Type _typeName;
	/// <summary>
	/// New cook time written on a pan upgrade: Round_Pan sets TimeMeat and Square_Pan sets
	/// TimeSausage. Other types ignore it.
	/// </summary>
	public int setNew;
	/// <summary>
	/// Coins and gems are both checked, and both charged, on a single buy. With _priceGem 0 the gem
	/// check becomes GetGem() &gt;= 0 and AddGem(0) charges nothing.
	/// </summary>
	public int _price;
	public int _priceGem;
	/// <summary>
	/// Reset to false each time the popup opens, and set only when a case in Upgrade completes a
	/// purchase.
	/// </summary>
	bool buySuccessful = false;
	public Text nameItem;

	/// <summary>
	/// Compared with each upgrade item's idProduct to pick the one item that gets the pulse and
	/// star effect.
	/// </summary>
	public int idProductItem;
	[SerializeField]
	private GameObject buyCoin;

	[SerializeField]
	private GameObject buyGem;

	[SerializeField]
	private GameObject bgBlack;
	// Use this for initialization
	void OnEnable () {
		// The dark backdrop is shown on open and hidden by each path that closes the popup.
		bgBlack.SetActive(true);
		buySuccessful = false;
		// Scale is restored to one because every close path tweens it to zero, and the slide to
		// local X 0 undoes the -1024 position set on close.
		transform.localScale = Vector3.one;
		LeanTween.moveLocalX(gameObject,0f,0.1f).setEase(LeanTweenType.easeInOutSine);
		
	}

	public void Upgrade(){
		SoundManager.instance.SoundButtonClick();
		// Stays 0 unless a purchase succeeds, in which case it holds the level just reached.
		int newLevel = 0;
        switch (_typeName)
        {
            case Product_Type.Round_Pan:
                // At the cap the method returns at once: nothing is charged, no shop popup opens
                // and the popup stays open. For example, with a cap of 3 and Round_Pan_Num at 2,
                // one buy raises it to 3 and the next click returns here.
                if (GameSetting.Round_Pan_Num == GameConstan.MaxUpgrade) return;
                // Both balances are checked before either is spent, so coins are never taken
                // without the gems the buy also needs. For example, 150 coins against _price 100
                // with _priceGem 0 passes; 99 coins fails.
                if (GameConstan.GetCoin() >= _price  && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.Round_Pan_Num++;
                    // The key names Pan1 and TimeMeat match the ones SetData.InitValue loads into
                    // GameSetting.
                    PlayerPrefs.SetInt("Pan1", GameSetting.Round_Pan_Num);
                    // setNew replaces the meat cook time both in saved prefs and in the live
                    // GameSetting field, so it applies at once.
                    PlayerPrefs.SetInt("TimeMeat", setNew);
                    GameSetting.TimeMeat = setNew;
                    GameConstan.TruCoin(_price);
                    // Gems are spent by adding the negated gem price.
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    // newLevel keeps the new level so the star effect can tell when the top
                    // level, 3, was reached.
                    newLevel = GameSetting.Round_Pan_Num;
                }
                break;
            case Product_Type.Square_Pan:
                if (GameSetting.Square_Pan_Num == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    // Same steps as Round_Pan, with key Pan2 and the sausage cook time.
                    GameSetting.Square_Pan_Num++;
                    PlayerPrefs.SetInt("Pan2", GameSetting.Square_Pan_Num);
                    PlayerPrefs.SetInt("TimeSausage", setNew);
                    GameSetting.TimeSausage = setNew;
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.Square_Pan_Num;
                }
                break;
            case Product_Type.Dish_Bugger:
                if (GameSetting.Dish_Bugger_Num == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    // Dish upgrades change only the level; setNew is not used.
                    GameSetting.Dish_Bugger_Num++;
                    PlayerPrefs.SetInt("Disk1", GameSetting.Dish_Bugger_Num);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.Dish_Bugger_Num;
                }
                break;
            case Product_Type.Dish_Hotdog:
                if (GameSetting.Dish_Hotdog_Num == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.Dish_Hotdog_Num++;
                    PlayerPrefs.SetInt("Disk2", GameSetting.Dish_Hotdog_Num);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.Dish_Hotdog_Num;
                }
                break;
            // From here on each case follows one pattern: cap check, balance check, increment,
            // save under the matching key, charge coins and gems, and record newLevel.
            case Product_Type.Burger:
                if (GameSetting.BurgerUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.BurgerUp++;
                    PlayerPrefs.SetInt("BurgerUp", GameSetting.BurgerUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.BurgerUp;
                }
                break;
            case Product_Type.Hotdog:
                if (GameSetting.HotdogUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.HotdogUp++;
                    PlayerPrefs.SetInt("HotdogUp", GameSetting.HotdogUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.HotdogUp;
                }
                break;
            case Product_Type.Meat:
                if (GameSetting.MeatUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.MeatUp++;
                    PlayerPrefs.SetInt("MeatUp", GameSetting.MeatUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.MeatUp;
                }
                break;
            case Product_Type.Sausage:
                if (GameSetting.SausageUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.SausageUp++;
                    PlayerPrefs.SetInt("SausageUp", GameSetting.SausageUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.SausageUp;
                }
                break;
            case Product_Type.Tomato:
                if (GameSetting.TomatoUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.TomatoUp++;
                    PlayerPrefs.SetInt("TomatoUp", GameSetting.TomatoUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.TomatoUp;
                }
                break;
            case Product_Type.Chetkup:
                if (GameSetting.ChetkupUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.ChetkupUp++;
                    PlayerPrefs.SetInt("ChetkupUp", GameSetting.ChetkupUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.ChetkupUp;
                }
                break;
            case Product_Type.Coke:
                if (GameSetting.CokeUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.CokeUp++;
                    PlayerPrefs.SetInt("CokeUp", GameSetting.CokeUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.CokeUp;
                }
                break;
            case Product_Type.Soda:
                if (GameSetting.SodaUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.SodaUp++;
                    PlayerPrefs.SetInt("SodaUp", GameSetting.SodaUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.SodaUp;
                }
                break;
            case Product_Type.Chesse:
                if (GameSetting.CheeseUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.CheeseUp++;
                    PlayerPrefs.SetInt("CheeseUp", GameSetting.CheeseUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.CheeseUp;
                }
                break;
            case Product_Type.Lettuce:
                if (GameSetting.LettuceUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.LettuceUp++;
                    PlayerPrefs.SetInt("LettuceUp", GameSetting.LettuceUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.LettuceUp;
                }
                break;
            case Product_Type.Machine:
                if (GameSetting.MachineUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.MachineUp++;
                    PlayerPrefs.SetInt("MachineUp", GameSetting.MachineUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.MachineUp;
                }
                break;
            case Product_Type.Fried:
                if (GameSetting.FriedUp == GameConstan.MaxUpgrade) return;
                if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
                {
                    GameSetting.FriedUp++;
                    PlayerPrefs.SetInt("FriedUp", GameSetting.FriedUp);
                    GameConstan.TruCoin(_price);
                    GameConstan.AddGem(-_priceGem);
                    buySuccessful = true;
                    newLevel = GameSetting.FriedUp;
                }
                break;
        }
		
		
		// All visual feedback runs after the switch, once, whatever the product type.
		if(buySuccessful){
			// Every item in UpgradeManage.intance.productUpgrade gets updateState, not only the
			// bought one, after the top bar shows the new balances.
			TopBarMap.instance.updateCoinGem();
			for(int i = 0; i< UpgradeManage.intance.productUpgrade.Length; i++){
				UpgradeManage.intance.productUpgrade[i].updateState();
				if(UpgradeManage.intance.productUpgrade[i].idProduct == idProductItem){
					GameObject item = UpgradeManage.intance.productUpgrade[i].gameObject;
					// The matching item grows to 1.2 on X and Y over 0.3 s and shrinks back over
					// 0.3 s; only then is a star prefab parented to it at its centre.
					// setUseEstimatedTime lets this first tween run on real time even when
					// Time.timeScale is zero.
					LeanTween.scale(item,new Vector3(1.2f,1.2f,1f),0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
						LeanTween.scale(item,Vector3.one,0.3f).setOnComplete(()=>{
							// The star is created at world (1,1,1) and then moved to local zero
							// under the item, so the Instantiate position has no lasting effect.
							GameObject star = Instantiate(Resources.Load("Prefab/starUpgrade"),Vector3.one,Quaternion.identity) as GameObject;
							star.transform.parent = item.transform;
							star.transform.localScale = Vector3.one;
							star.transform.localPosition = Vector3.zero;
							star.SetActive(true);
							AudioSource upgrade_sound_growing = star.GetComponent<AudioSource>();
							// The star's volume follows the sound setting. The growing clip is
							// loaded and played only when the bought level equals MaxUpgrade.
							upgrade_sound_growing.volume = SettingSoundMusic.volumSound;
							// newLevel is captured by the lambda and read only after both tweens
							// finish, about 0.6 s later. It is not changed after the switch, so it
							// still holds the level just bought.
							if(newLevel == GameConstan.MaxUpgrade){
								upgrade_sound_growing.clip = Resources.Load<AudioClip>("Music/upgrade_sound_growing");
								upgrade_sound_growing.Play();
							}
							
						});
					});
				}
			}
			// The popup closes while the item effect is still running: backdrop off, scale to zero
			// over 0.3 s, then moved to local X -1024 and deactivated. OnEnable reverses both the
			// position and the scale.
			bgBlack.SetActive(false);
			LeanTween.scale(gameObject,Vector3.zero,0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
				transform.localPosition = new Vector3(-1024,0f,0f);
				gameObject.SetActive(false);
			});
		}else{
			// Outside the tutorial, coins are checked first, so a player short of both coins and
			// gems sees the coin popup. For example, 50 coins against _price 100 shows the coin
			// popup even if gems are also short.
			if(!TutorialUpgrade.isTutorial){
				if(GameConstan.GetCoin() < _price){
					coinsPopupShow();
				}else{
					// Reached when coins cover _price but the buy still failed: the gems were
					// short, or _typeName has no case in the switch.
					gemPopupShow();
				}
			}else{
				// During the tutorial a failed buy only closes the popup, at 0.15 s, faster than
				// the other close paths.
				bgBlack.SetActive(false);
				LeanTween.scale(gameObject,Vector3.zero,0.15f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
					transform.localPosition = new Vector3(-1024,0f,0f);
					gameObject.SetActive(false);
				});
			}
			
		}
	}
	
	/// <summary>
	/// Uses the same close sequence as after a purchase, over 0.18 s, plus the close sound; nothing
	/// is bought or charged.
	/// </summary>
	public void Closed(){
		bgBlack.SetActive(false);
		LeanTween.scale(gameObject,Vector3.zero,0.18f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
			transform.localPosition = new Vector3(-1024,0f,0f);
			gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed ();
		
	}
	
	
	/// <summary>
	/// Each call builds a new popup from the prefab and parents it to the object named Canvas,
	/// found by name at call time.
	/// </summary>
	public void gemPopupShow(){
		GameObject Popup = Instantiate(Resources.Load("Prefab/GemScreen") as GameObject);
		// Needs an active object named Canvas; otherwise GameObject.Find returns null and reading
		// its transform throws.
		Popup.transform.parent = GameObject.Find ("Canvas").transform;
		Popup.transform.localPosition = Vector3.zero;
		Popup.transform.localScale = Vector3.one;
	}
	
	public void coinsPopupShow(){
		GameObject Popup = Instantiate(Resources.Load("Prefab/CoinScreen") as GameObject);
		Popup.transform.parent = GameObject.Find ("Canvas").transform;
		Popup.transform.localPosition = Vector3.zero;
		Popup.transform.localScale = Vector3.one;

	}
}
