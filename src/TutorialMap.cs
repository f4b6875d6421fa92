/*
 * Runs the map screen tutorial as a set of step panels. Start chooses the first step from saved
 * PlayerPrefs flags, and SetStep records the step and shows its panel through ActiveStep.
 * FinishTutorial or FinishTutorialBoost save a completion key and clear the static isTutorialMap
 * flag.
 */
using UnityEngine;

public class TutorialMap : MonoBehaviour {
	
	public GameObject[] Tutorial;
	public static int currentStep = 0;
	public static bool isTutorialMap = false;
	
	public static TutorialMap instance;

	void OnEnable() {
		instance = this;	
	}
	
	void Start () {
		
		// Zero offsets stretch the panel to fill its parent.
		GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
		GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
		
		if(!PlayerPrefs.HasKey("TutorialMap1")) {
			isTutorialMap = true;
			SetStep(0);
		} else if(!PlayerPrefs.HasKey("TutorialMap2") && (PlayerPrefsX.GetInt("Levels", 1) == 2)) {
			isTutorialMap = true;
			SetStep (2);
		} else {
			isTutorialMap = false;
		}
		
	}
	
	
	public void SetStep (int step) {
		
		currentStep = step;
		
		isTutorialMap = true;
		
		// A step outside 0 to 9 only updates currentStep and isTutorialMap and leaves the panels
		// unchanged.
		switch (step) {
		case 0:
			currentStep = 0;
			ActiveStep(0);
			break;
		
		// Người chơi chọn Level 1;
		case 1:
			currentStep = 1;
			ActiveStep(1);
			// Steps 1 and 2 unlock the level button named Level1 or Level2 inside their panel.
			DragSelectLevel drag1 = Tutorial[1].transform.FindChild("Level1").GetComponent<DragSelectLevel>();
			drag1.unlock = true;
			break;
		case 2:
			currentStep = 2;
			ActiveStep(2);
			DragSelectLevel drag2 = Tutorial[2].transform.FindChild("Level2").GetComponent<DragSelectLevel>();
			drag2.unlock = true;
			break;
		
		
		// Người chơi chọn Upgrade
		case 3:
			currentStep = 3;
			ActiveStep(3);
			break;
		
		// Người chơi click vào Stage Upgrade
		case 4:
			currentStep = 4;
			ActiveStep(4);
			break;
			
		// Người chơi chọn Boost
		case 5:
			currentStep = 5;
			ActiveStep(5);
			break;
		
		// Người chơi mua Boost double coint
		case 6:
			currentStep = 6;
			ActiveStep(6);
			break;
		
		// Người chơi mua Boost freeze time
		case 7:
			currentStep = 7;
			ActiveStep(7);
			break;
		
		// Người chơi mua No fire
		case 8:
			currentStep = 8;
			ActiveStep(8);
			break;

		case 9:
			currentStep = 9;
			ActiveStep(9);
			break;
	
		}
	}
	
	public void ScreenUpgrade() {
		LevelScreen.instance.UpgradeScene();
	}
	
	public void TutorialBoost(int typeBoost) {
	
		// Values 1, 2 and 3 use the no-fire, double-coin and fast-cook boosts; other values do
		// nothing.
		switch (typeBoost) {
			case 1:
				NotFireBoost.instance.ClickUsed();
				break;
			case 2:
				BoostDoubleCoin.instance.ClickUsed();
				break;
			case 3:
				BoostFastCook.instance.ClickUsed();
				break;
		}
	}
	
	public void ClickPlay() {
		LevelScreen.instance.Play();
	}
	
	public void ActiveStep(int number) {
		// Shows exactly one panel and hides the rest; number must be a valid index into Tutorial.
		Tutorial[number].SetActive(true);
		for(int i = 0; i < Tutorial.Length; i++) {
			if(i != number) {
				Tutorial[i].SetActive(false);
			}
		}
	}
	
	public void FinishTutorial (string style) {
		
		PlayerPrefs.SetInt(style, 1);
		print ("string=" + style);
		
		
		isTutorialMap = false;
		
		// Deactivating this object ends the tutorial UI, whereas FinishTutorialBoost saves its key
		// but leaves the panels visible.
		gameObject.SetActive(false);
	}
	
	public void FinishTutorialBoost(string style) {
		PlayerPrefs.SetInt(style, 1);
		isTutorialMap = false;
	}
	
}
