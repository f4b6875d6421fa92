/*
 * Runs the map's fast-cook boost slot in the same way as the double-coin slot. The "startBoost3"
 * key unlocks it. While "TutorialBoost3" is unset, each enable grants 4 fast-cook boosts and
 * starts the unlock pulse, which ends by setting map tutorial step 7. The cached count decides
 * between the buy button and the count badge. ClickUsed toggles GameConstan.fastCooking, which is
 * reset to false whenever the slot is enabled. The buy popups redraw the slot through Refresh and
 * the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BoostFastCook : MonoBehaviour {

	public Image imageLock;	
	public Image itemBoost;
	
	[SerializeField]
	private GameObject btnBuyBoost;
	[SerializeField]
	private GameObject UsedBoost;

	[SerializeField]
	private GameObject popUpBuyBoost;
	public Text numberText;
	
	public bool isUsed;
	public static BoostFastCook instance;
	private int numberBoost;
	
	// Use this for initialization
	void OnEnable () {
		if (!PlayerPrefs.HasKey ("startBoost3")) 
		{
			imageLock.gameObject.SetActive(true);
			itemBoost.gameObject.SetActive(false);
		}
		else
		{
			imageLock.gameObject.SetActive(false);
			itemBoost.gameObject.SetActive(true);
			// The icon starts dimmed. It is only drawn fully opaque on the tutorial grant or when
			// the player selects the boost.
			itemBoost.color = new Color (1, 1, 1, 0.4f);


			if (TutorialController.HasTutorial ("TutorialBoost3")) 
			{
				GameConstan.AddNumberFastCook(4);
				itemBoost.color = new Color (1, 1, 1, 1);
				StartCoroutine(AnimationOpen());
				
			}

			numberBoost = GameConstan.GetNumberFastCook();
			if(numberBoost == 0)
			{
				btnBuyBoost.SetActive(true);
				UsedBoost.SetActive(false);
			}
			else
			{
				btnBuyBoost.SetActive(false);
				UsedBoost.SetActive(true);

				// A stored count of 4 is shown as "x3", while Refresh always prints the stored
				// number.
				if(numberBoost == 4)
				{
					numberText.text = "x"+ "3";
				}
				else
				{
					numberText.text = "x"+ numberBoost;
				}
			}
		}
		instance = this;
		isUsed = false;
		GameConstan.fastCooking = false;
	}
	
	public void Refresh()
	{
		numberBoost = GameConstan.GetNumberFastCook();
		if(numberBoost == 0)
		{
			btnBuyBoost.SetActive(true);
			UsedBoost.SetActive(false);
		}
		else
		{
			btnBuyBoost.SetActive(false);
			UsedBoost.SetActive(true);
			numberText.text = "x"+ numberBoost;
		}
		
	}

	public void ClickUsed()
	{
		SoundManager.instance.SoundButtonClick ();

		// With no boosts cached, a tap changes neither the selection nor the shared flag.
		if (numberBoost == 0) 
		{
			return;
		}
		// The alpha and the GameConstan.fastCooking flag always match isUsed after this toggle.
		isUsed = !isUsed;
		if (isUsed) {
			itemBoost.color = new Color(1, 1, 1, 1);
			GameConstan.fastCooking = true;
		} else {
			itemBoost.color = new Color(1, 1, 1, 0.4f);
			GameConstan.fastCooking = false;
		}


	}

	public void ClickBuy()
	{
		SoundManager.instance.SoundButtonClick ();
		popUpBuyBoost.SetActive (true);
	}

	IEnumerator AnimationOpen ()
	{
		// The pulse starts 0.8 s after enabling and runs a 0.3 s stretch out followed by a 0.3 s
		// ease back to Vector3.one.
		yield return new WaitForSeconds (0.8f);
		LeanTween.scale(this.gameObject, new Vector3(1.2f, 1.1f, 1f), 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
			LeanTween.scale(this.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
		});
		GameObject _starUpgrade = Instantiate (Resources.Load ("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
		// Parenting and then resetting local scale and position centres the star effect on the
		// slot.
		_starUpgrade.transform.parent = this.transform;
		_starUpgrade.transform.localScale = Vector3.one;
		_starUpgrade.transform.localPosition = Vector3.zero;
		_starUpgrade.SetActive(true);
		TutorialMap.instance.SetStep (7);
		
	}

}
