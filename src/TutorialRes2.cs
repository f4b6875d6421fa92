/*
 * Runs a scripted restaurant tutorial on two levels. Level 31 starts at step 0 while
 * "TutorialRes2Day1" is unset, and level 32 starts at step 8 while "TutorialRes2Day2" is unset;
 * any other case deactivates the object. SetStep records the step in the static CurrentStep and
 * usually shows only the matching Tutorial panel. Some steps also copy a real pan into the panel,
 * add a star effect or retarget a dish button. Steps 5 and 12 instead edit the text and show the
 * hand on the previous step's panel. FinishTutorial writes the key so the tutorial is skipped
 * later.
 */
using UnityEngine;
using UnityEngine.UI;


public class TutorialRes2 : MonoBehaviour
{
	public static TutorialRes2 instance;
	public GameObject[] Tutorial;
	public static int CurrentStep;
	public static bool isTutorial;

	public GameObject btnPanT1;
	public GameObject btnPanV1;
	public GameObject btnDish1;
	public GameObject btnDish2;
	public GameObject starAnim;

	void OnEnable ()
	{
		instance = this;
		// OnEnable overwrites any inspector values, so GameManage.instance must exist and its
		// first round pan, square pan, burger dish and hotdog dish entries must be set before
		// Start uses them.
		btnPanT1 = GameManage.instance.Round_Pan[0];
		btnPanV1 = GameManage.instance.Square_Pan[0];

		btnDish1 = GameManage.instance.ListDish_Bugger[0];
		btnDish2 = GameManage.instance.ListDish_Hotdog[0];
	}
	// Use this for initialization
	void Start ()
	{
		if (HasTutorial ("TutorialRes2Day1") && GameSetting.Num_Levels == 31) 
		{
			isTutorial = true;
			SetStep (0);
		} else if (GameSetting.Num_Levels == 32 && HasTutorial ("TutorialRes2Day2")) 
		{
			isTutorial = true;
			SetStep (8);
		} else 
		{
			isTutorial = false;
			this.gameObject.SetActive (false);
		}
		
	}


	/// <summary>
	/// Values outside 0 to 13 only record CurrentStep and leave every panel as it is. Step 13
	/// requires Tutorial to hold at least 14 panels.
	/// </summary>
	public void SetStep (int step)
	{
		CurrentStep = step;
		
		switch (step) {
		
		case 0:
			CurrentStep = 0;
			ActiveTutorial (step);
			
			break;
		
		case 1:
			CurrentStep = 1;
			ActiveTutorial(step);
			break;

		case 2:
			CurrentStep = 2;
			ActiveTutorial (step);
			// The copied round pan is placed in the panel at the real pan's local position, with a
			// star effect centred on it.
			GameObject _btnPanT11 = Instantiate (btnPanT1);
			_btnPanT11.transform.parent = Tutorial [2].transform;
			_btnPanT11.transform.localScale = Vector3.one;
			_btnPanT11.transform.localPosition = btnPanT1.transform.localPosition;

			GameObject _starAnim = Instantiate (starAnim);
			_starAnim.transform.parent = _btnPanT11.transform;
			_starAnim.transform.localScale = Vector3.one;
			_starAnim.transform.localPosition = Vector3.zero;
			break;
		
		case 3:
			CurrentStep = 3;
			ActiveTutorial (step);
			break;

		case 4:
			CurrentStep = 4;
			ActiveTutorial (step);
			GameObject _btnPanT1 = Instantiate (btnPanT1);
			_btnPanT1.transform.parent = Tutorial [4].transform;
			_btnPanT1.transform.localScale = Vector3.one;
			_btnPanT1.transform.localPosition = btnPanT1.transform.localPosition;
			GameObject _starAnims = Instantiate (starAnim);
			_starAnims.transform.parent = _btnPanT1.transform;
			_starAnims.transform.localScale = Vector3.one;
			_starAnims.transform.localPosition = Vector3.zero;
		
			// The copy must have a child named "Burrito" with an Animator; enabling it and firing
			// "CookBurrito" plays the cooking animation on the copy.
			Animator _animationBurrito = _btnPanT1.transform.FindChild ("Burrito").GetComponent<Animator> ();
			_animationBurrito.enabled = true;
			_animationBurrito.SetTrigger ("CookBurrito");

			
			break;

		case 5:
			CurrentStep = 5;
			// No panel switch happens here: the step 4 panel stays visible and gets new text and
			// its hand image.
			Tutorial [4].transform.FindChild ("Image/Text").GetComponent<Text> ().text = "Tap on the quesadilla to place it on the plate.";
			
			Tutorial [4].transform.FindChild ("hand/Image").gameObject.SetActive (true);
			break;

		case 6:
			CurrentStep = 6;
			ActiveTutorial (step);
			break;
		case 7:
			CurrentStep = 7;
			ActiveTutorial (step);

			// The panel's btnDish1 gets idFood 2 and a pulse that grows over 0.3 s and eases back
			// over 0.3 s.
			DragOderFood1 _dragOrder = Tutorial [7].transform.FindChild ("btnDish1").GetComponent<DragOderFood1>();
			   _dragOrder.idFood = 2;
			LeanTween.scale(_dragOrder.gameObject, new Vector3(1.2f, 1.1f, 1f), 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
				LeanTween.scale(_dragOrder.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
			});
			// The real round pan's cheese and burrito completion flags are set to false as this
			// serving step begins.
			btnPanT1.GetComponent<DragButton1> ().CheeseComplete = false;
			btnPanT1.GetComponent<DragButton1> ().BurritoComplete = false;
			break;
		case 8:
			CurrentStep = 8;
			ActiveTutorial (step);
			break;

		case 9:
			CurrentStep = 9;
			ActiveTutorial (step);
			break;

		case 10:
			CurrentStep = 10;
			ActiveTutorial (step);
			break;

		case 11:
			CurrentStep = 11;
			ActiveTutorial (step);

			// Step 11 copies the real square pan into its panel at the same local position,
			// without the star effect that steps 2 and 4 add.
			GameObject _btnPanV1 = Instantiate (btnPanV1);
			_btnPanV1.transform.parent = Tutorial [11].transform;
			_btnPanV1.transform.localScale = Vector3.one;
			_btnPanV1.transform.localPosition = btnPanV1.transform.localPosition;
			break;

		case 12:
			CurrentStep  = 12;
			// Like step 5, this edits the step 11 panel instead of switching to a new one.
			Tutorial[11].transform.FindChild("Image/Text").GetComponent<Text>().text ="Add the meat to the taco.";

			Tutorial[11].transform.FindChild("hand/Image").gameObject.SetActive (true);
			break;
		case 13:
			CurrentStep = 13;
			ActiveTutorial (step);
			DragOderFood1 _dragOrderTaco = Tutorial [13].transform.FindChild ("btnDish2").GetComponent<DragOderFood1>();
			// The panel's btnDish2 gets idFood 7 and the same pulse as step 7.
			_dragOrderTaco.idFood = 7;
			LeanTween.scale(_dragOrderTaco.gameObject, new Vector3(1.2f, 1.1f, 1f), 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
				LeanTween.scale(_dragOrderTaco.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
			});
			// The real square pan's meat flag is cleared for the same reason as in step 7.
			btnPanV1.GetComponent<DragButton1 > ().MeatCompletel = false;
			break;
		
		default:
			break;
		}
	}



	public void ActiveTutorial (int number)
	{
		// The chosen panel is shown first and every other panel is then hidden; number must be a
		// valid index.
		Tutorial [number].SetActive (true);
		for (int i = 0; i < Tutorial.Length; i++) {
			if (i != number) {
				Tutorial [i].SetActive (false);
			}
		}
	}


	public void FinishTutorial (string style)
	{
		isTutorial = false;
		this.gameObject.SetActive (false);
	
		// HasTutorial only checks whether the key exists, so storing 1 under style marks that
		// tutorial as done.
		PlayerPrefs.SetInt (style, 1);
	}
	
	public static bool HasTutorial (string style)
	{
		// Returns true while the key is missing, so true means the tutorial has not yet been
		// recorded as finished.
		if (!PlayerPrefs.HasKey (style)) {	
			return true;
		}
		return false;
	}

}
