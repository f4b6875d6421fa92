/*
 * Confirm dialog for buying a boost of kind kindBoost for cost gems. If cost exceeds the gem
 * balance, it opens the coin-gem panel. Otherwise Boost1 to Boost3 each grant 3 boosts, deduct
 * cost, and update the shop item, any live map slot and the top bar; the dialog then shrinks and
 * parks off screen. The timer, customer and heart kinds close the dialog without granting or
 * charging. OnEnable shows the black backdrop, restores full scale and slides the dialog to x 0.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// In ButtonOk, Boost1, Boost2 and Boost3 feed the not-fire, double-coin and fast-cook counts
/// respectively.
/// </summary>
public enum KindBoost
{
	BoostTimer,
	BoostCustomer,
	BoostHeart,
	Boost1,
	Boost2,
	Boost3
}
public class BuyBoostShop : MonoBehaviour
{
	public static BuyBoostShop instance;
	public KindBoost kindBoost;
	public int cost;


	public GameObject buyCoinGem;
	public GameObject bgBlack;
	public ItemBoostShop[] itemBoost;
	public Text title;
	public Text textContent;

	void OnEnable ()
	{
		instance = this;
		bgBlack.SetActive (true);
		transform.localScale = Vector3.one;
		LeanTween.moveLocalX(gameObject, 0, 0.1f).setEase(LeanTweenType.easeInOutSine);

	}

	public void ButtonOk ()
	{
		SoundManager.instance.SoundButtonClick ();
		// A cost equal to the balance passes. For example, a cost of 5 with 5 gems buys the boost
		// and leaves 0.
		if (cost > GameConstan.GetGem ()) {
			buyCoinGem.SetActive (true);
			this.gameObject.SetActive (false);		
		} else {

			switch (kindBoost) 
			{
				case KindBoost.BoostTimer :
				
					break;
				case KindBoost.BoostCustomer :
					break;
				case KindBoost.BoostHeart :
					break;
				case KindBoost.Boost1 :
				GameConstan.AddNumberNotFire(3);
				GameConstan.AddGem(- cost);
				// Items at indexes 2, 3 and 4 are updated for Boost1, Boost2 and Boost3, so
				// itemBoost needs at least five entries.
				itemBoost[2].updateState();
				// The Unity null check skips the slot refresh when no slot of that kind is enabled
				// or it has been destroyed.
				if(NotFireBoost.instance)
					NotFireBoost.instance.Refresh();
				TopBarMap.instance.updateCoinGem();
					break;
				case KindBoost.Boost2 :
					GameConstan.AddNumberDoubleCoin(3);
					GameConstan.AddGem(- cost);
					itemBoost[3].updateState();
					if(BoostDoubleCoin.instance)
						BoostDoubleCoin.instance.Refresh();
					TopBarMap.instance.updateCoinGem();
					break;
				case KindBoost.Boost3 :
					GameConstan.AddNumberFastCook(3);
					GameConstan.AddGem(- cost);
					itemBoost[4].updateState();
					if(BoostFastCook.instance)
						BoostFastCook.instance.Refresh();
					TopBarMap.instance.updateCoinGem();
					break;
				default: 
					break;
			}
			bgBlack.SetActive(false);
			LeanTween.scale(gameObject, Vector3.zero, 0.18f).setUseEstimatedTime (true).setEase (LeanTweenType.easeInBack).setOnComplete (() => {
				// Returning to x -1024 after the shrink puts the dialog back where the OnEnable
				// slide towards 0 begins.
				transform.localPosition = new Vector3(-1024, 0, 0);
				this.gameObject.SetActive (false);	
			});
		}
	}

	public void Closed ()
	{
		bgBlack.SetActive(false);
		LeanTween.scale (gameObject, Vector3.zero, 0.18f).setUseEstimatedTime (true).setEase (LeanTweenType.easeInBack).setOnComplete (() => {
			transform.localPosition = new Vector3(-1024, 0, 0);
			this.gameObject.SetActive (false);
			
		});
		SoundManager.instance.SoundButtonClosed ();
	}
}
