using UnityEngine;

/// <summary>
/// Upgrade-screen tutorial; isTutorial is static and must be set before Start so step 0 runs.
/// </summary>
public class TutorialUpgrade : MonoBehaviour {
	
	public static bool isTutorial = false;
	public int currentStep = 0;
	
	public static TutorialUpgrade instance;
	
	public GameObject[] Tutorial;

	public GameObject pan1;
	
	public GameObject popUp1;
	
	
	void Start() {
		instance = this;
		
		if(isTutorial) {
			SetStep(0);
		}
	}
	
	public void SetStep (int step) {
		
		currentStep = step;
		
		switch (step) {
		// Hướng dẫn chọn pan
		case 0:
			currentStep = 0;
			ActiveStep(0);
			break;
		
		// Hướng dẫn chọn stage
		case 1:
			currentStep = 1;
			ActiveStep(1);
			break;
		
		// Hướng dẫn chọn tăng speed cook pan 1
		case 2:
			currentStep = 2;
			ActiveStep(2);
			
			break;
		
		// Hướng dẫn chọn mua tăng stage cook pan 1
		case 3:
			currentStep = 3;
			ActiveStep(3);
			
			break;
			
		}
	}
	
	
	
	public void ActiveStep(int number) {
		Tutorial[number].SetActive(true);
		for(int i = 0; i < Tutorial.Length; i++) {
			if(i != number) {
				Tutorial[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The saved key marks the tutorial done; the static flag is cleared for the rest of the
	/// session.
	/// </summary>
	public void FinishTutorial() {
		PlayerPrefs.SetInt("TutorialUpgrade", 1);
		
		isTutorial = false;
		
		gameObject.SetActive(false);
	}
}
