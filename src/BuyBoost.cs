/*
 * Handles a 5-gem purchase popup for the boost named by the kindBoost string. With fewer than 5
 * gems it swaps to the gem shop. Otherwise it adds 3 of that boost, takes 5 gems, refreshes the
 * matching slot and the top bar gem text, and then hides itself. OnEnable publishes the static
 * instance and scales the popup in.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class BuyBoost : MonoBehaviour {

	public static BuyBoost instance;
	public string kindBoost;
	private static Dictionary<string, int> nk;

	[SerializeField]
	private GameObject GemShop;
	
	void OnEnable ()
	{
		instance = this;

		LeanTween.scale(this.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
	}

	public void ClickBuyBoost ()
	{
		SoundManager.instance.SoundButtonClick ();
		
		if(GameConstan.GetGem() < 5)
		{
			GemShop.SetActive(true);
			// Scale is zeroed before hiding so the next OnEnable tween grows the popup from
			// nothing.
			this.gameObject.transform.localScale = Vector3.zero;
			this.gameObject.SetActive(false);
		}
		else
		{
			// A kindBoost string that matches no case charges nothing and just closes the popup.
			switch (kindBoost)
			{
				case ("NotFire"):
					// A purchase only happens while the player holds none of that boost. For
					// example, with 2 left and 12 gems, a tap changes nothing, and the popup still
					// closes.
					if(GameConstan.GetNumberNotFire() == 0)
					{
						GameConstan.AddNumberNotFire(3);
						GameConstan.AddGem(- 5);
						NotFireBoost.instance.Refresh();
						TopBarMap.instance.txtGems.text = ""+ GameConstan.GetGem ();
					}

					break;
				case ("DoubleCoin"):
					if(GameConstan.GetNumberDoubleCoin() == 0)
					{
						GameConstan.AddNumberDoubleCoin(3);
						GameConstan.AddGem(- 5);
						BoostDoubleCoin.instance.Refresh();
						TopBarMap.instance.txtGems.text = ""+ GameConstan.GetGem ();
					}

					break;
				case ("FastCook"):
					if(GameConstan.GetNumberFastCook() == 0)
					{
						GameConstan.AddNumberFastCook(3);
						GameConstan.AddGem(- 5);
						BoostFastCook.instance.Refresh();
						TopBarMap.instance.txtGems.text = ""+ GameConstan.GetGem ();
					}
					break;
			}
			this.gameObject.SetActive(false);
		}
	}

	public void ClosedPopup ()
	{
		LeanTween.scale (gameObject, Vector3.zero, 0.2f).setUseEstimatedTime (true).setEase (LeanTweenType.easeInBack).setOnComplete (() => {
			this.gameObject.SetActive (false);	
		});
		SoundManager.instance.SoundButtonClosed ();
	}
}
