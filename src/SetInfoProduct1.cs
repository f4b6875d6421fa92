/*
 * Runs the upgrade popup for a restaurant 2 product: enabling it shows the backdrop and slides it
 * in; Upgrade charges coins and gems, raises the product's level in GameSetting through Level and
 * saves it, then refreshes the top bar and every card, animates the matching card and shrinks the
 * popup away. The fields _typeName, _price, _priceGem, setNew and idProductItem are read only when
 * Upgrade runs; Closed shrinks the popup without buying.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade popup for one product of the second restaurant: SetInfoProduct with the "...Up" keys.
/// </summary>
public class SetInfoProduct1 : MonoBehaviour {

	public Product_Type1 _typeName;
	public int setNew;
	public int _price;
	public int _priceGem;
	public Text nameItem;

	public int idProductItem;
	[SerializeField]
	private GameObject bgBlack;

	// PlayerPrefs key of each product, in Product_Type1 order.
	static readonly string[] keys = {"Pan1Up", "Pan2Up", "Disk1Up", "Disk2Up", "BurritoUp", "TacoUp", "Meat2Up", "Cheese2Up",
		"GuacaoleUp", "ChilliUp", "CokeUp", "Soda2Up", "YorgurtUp", "SaladUp", "MachineNachoUp", "NachoUp"};

	void OnEnable () {
		bgBlack.SetActive(true);
		// Scale is reset because Upgrade and Closed leave the popup at scale zero.
		transform.localScale = Vector3.one;
		LeanTween.moveLocalX(gameObject,0f,0.1f).setEase(LeanTweenType.easeInOutSine);
	}

	/// <summary>
	/// Returns a reference to the matching GameSetting static, so level++ in Upgrade changes it in
	/// place; any value not listed, Nacho included, falls to NachoUp.
	/// </summary>
	ref int Level () {
		switch (_typeName) {
		case Product_Type1.Pan_Burrito: return ref GameSetting.Round_Pan_Num;
		case Product_Type1.Pan_Taco: return ref GameSetting.Square_Pan_Num;
		case Product_Type1.Dish_Burrito: return ref GameSetting.Dish_Bugger_Num;
		case Product_Type1.Dish_Taco: return ref GameSetting.Dish_Hotdog_Num;
		case Product_Type1.Burrito: return ref GameSetting.BurritoUp;
		case Product_Type1.Taco: return ref GameSetting.TacoUp;
		case Product_Type1.Meat: return ref GameSetting.Meat2Up;
		case Product_Type1.Cheese: return ref GameSetting.Cheese2Up;
		case Product_Type1.Guacaole: return ref GameSetting.GuacaoleUp;
		case Product_Type1.Chilli: return ref GameSetting.ChilliUp;
		case Product_Type1.Coke: return ref GameSetting.CokeUp;
		case Product_Type1.Soda: return ref GameSetting.Soda2Up;
		case Product_Type1.Yorgurt: return ref GameSetting.YorgurtUp;
		case Product_Type1.Salad: return ref GameSetting.SaladUp;
		case Product_Type1.MachineNacho: return ref GameSetting.MachineNachoUp;
		default: return ref GameSetting.NachoUp;
		}
	}

	public void Upgrade(){
		SoundManager.instance.SoundButtonClick();
		ref int level = ref Level ();
		// At the maximum nothing is charged and nothing follows the click sound; the popup stays
		// open.
		if (level == GameConstan.MaxUpgrade) return;
		int newLevel = 0;
		// Both prices must be covered; for example, with a price of 200 coins and 2 gems, a player
		// holding 300 coins and 1 gem buys nothing, and because the coins suffice the gem popup
		// opens.
		if (GameConstan.GetCoin() >= _price && GameConstan.GetGem() >= _priceGem)
		{
			level++;
			newLevel = level;
			// keys is indexed by the enum value, so its order must follow Product_Type1.
			PlayerPrefs.SetInt(keys[(int)_typeName], level);
			// Pans and the nacho machine store setNew as their new cook time.
			switch (_typeName)
			{
			case Product_Type1.Pan_Burrito:
				PlayerPrefs.SetInt("TimeBurrito", setNew);
				GameSetting.TimeBurrito = setNew;
				break;
			case Product_Type1.Pan_Taco:
				PlayerPrefs.SetInt("TimeTaco", setNew);
				GameSetting.TimeTaco = setNew;
				break;
			case Product_Type1.MachineNacho:
				PlayerPrefs.SetInt("TimeMachineNacho", setNew);
				GameSetting.TimeMachineNacho = setNew;
				break;
			}
			// Charged only after the level is saved; gems are taken by adding the negated gem
			// price.
			GameConstan.TruCoin(_price);
			GameConstan.AddGem(-_priceGem);
		}

		// newLevel stays 0 unless a purchase went through, which separates success from the two
		// shortage popups.
		if(newLevel > 0){
			TopBarMap.instance.updateCoinGem();
			// Every card's state is refreshed, not only the upgraded one, and only the card whose
			// idProduct equals idProductItem is animated.
			for(int i = 0; i< UpgradeManage.intance.productUpgrade1.Length; i++){
				UpgradeManage.intance.productUpgrade1[i].updateState();
				if(UpgradeManage.intance.productUpgrade1[i].idProduct == idProductItem){
					GameObject item = UpgradeManage.intance.productUpgrade1[i].gameObject;
					// The card grows to 1.2, returns to 1, then gets a star effect; the growing
					// sound plays only when this purchase reached MaxUpgrade, which the closure
					// knows through newLevel.
					LeanTween.scale(item,new Vector3(1.2f,1.2f,1f),0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
						LeanTween.scale(item,Vector3.one,0.3f).setOnComplete(()=>{
							GameObject star = Instantiate(Resources.Load("Prefab/starUpgrade"),Vector3.one,Quaternion.identity) as GameObject;
							star.transform.parent = item.transform;
							star.transform.localScale = Vector3.one;
							star.transform.localPosition = Vector3.zero;
							star.SetActive(true);
							AudioSource upgrade_sound_growing = star.GetComponent<AudioSource>();
							upgrade_sound_growing.volume = SettingSoundMusic.volumSound;
							if(newLevel == GameConstan.MaxUpgrade){
								upgrade_sound_growing.clip = Resources.Load<AudioClip>("Music/upgrade_sound_growing");
								upgrade_sound_growing.Play();
							}
						});
					});
				}
			}
			// The backdrop hides at once, but the popup is moved back to -1024 and deactivated
			// only after its 0.3 s shrink.
			bgBlack.SetActive(false);
			LeanTween.scale(gameObject,Vector3.zero,0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
				transform.localPosition = new Vector3(-1024,0f,0f);
				gameObject.SetActive(false);
			});
		}else if(GameConstan.GetCoin() < _price){
			GameSetting.coinsPopupShow();
		}else{
			GameSetting.gemPopupShow();
		}
	}

	/// <summary>
	/// Same exit as after a purchase, only faster (0.18 s), and with the close sound.
	/// </summary>
	public void Closed(){
		bgBlack.SetActive(false);
		LeanTween.scale(gameObject,Vector3.zero,0.18f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
			transform.localPosition = new Vector3(-1024,0f,0f);
			gameObject.SetActive(false);
		});
		SoundManager.instance.SoundButtonClosed ();
	}
}
