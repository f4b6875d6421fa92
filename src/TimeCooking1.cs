using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A station's cooking clock, _timeNum seconds shown on its fill. It sits on its station: a pan (whose first child is
/// the food on it), a glass, or beside the fryer's Machine (GameManage.ClockMachine). When it runs out the food is
/// done; food left on a pan as long again burns, unless the no-burn boost is on.
/// </summary>
public class TimeCooking1 : MonoBehaviour {

	public float _timeNum;
	public AudioSource audio;
	public AudioClip sound_burrito_cheese;
	float total;
	bool cooked;

	void OnEnable () {
		total = 0;
		cooked = false;
	}

	void Update () {
		if (total == 0)
			total = _timeNum;
		// Nothing burns while a tutorial waits.
		if (cooked && (TutorialController.isTutorial || TutorialRes2.isTutorial))
			return;
		_timeNum -= Time.deltaTime;
		GetComponent<Image> ().fillAmount = _timeNum / total;
		if (_timeNum > 0)
			return;
		if (cooked)
			Burn ();
		else
			Cook ();
	}

	void Cook () {
		GameManage manage = GameManage.instance;
		DragOderFood glass = transform.parent.GetComponent<DragOderFood> ();
		// The side line's first dish is the drink, the second the fries (restaurant 1: 8, 9; restaurant 2: 12, 13).
		int side = GameSetting.Num_Levels < GameConstan.levelRestaurant2 ? 8 : 12;
		if (gameObject == manage.ClockMachine) {
			manage.StateMachine["Machine"] = 0;
			transform.parent.FindChild ("Machine/cookingSmoke").gameObject.SetActive (false);
			for (int i = 0; i < manage.Fried.Length; i++)
				if (manage.List_Fried["Fried" + i] == 0) {
					manage.List_Fried["Fried" + i] = 1;
					manage.Fried[i].SetActive (true);
					manage.Fried[i].GetComponent<DragOderFood> ().idFood = side + 1;
					break;
				}
		} else if (glass) {
			glass.idFood = side;
			glass.transform.FindChild ("Glass").gameObject.SetActive (true);
		} else {
			cooked = true;
			_timeNum = total;
			DragButton button = transform.parent.GetComponent<DragButton> ();
			DragButton1 button1 = transform.parent.GetComponent<DragButton1> ();
			if (button)
				button.MeatCompletel = true;
			// A round pan of the second restaurant cooks twice: the burrito, then the cheese on it.
			if (button1 && button1.FoodID == DragButton1.Function.PanMeat)
				button1.MeatCompletel = true;
			else if (button1 && button1.BurritoComplete)
				button1.CheeseComplete = true;
			else if (button1)
				button1.BurritoComplete = true;
			if (audio)
				audio.Pause ();
			DragButton.TutorialStep (2, 3);
			if (TutorialRes2.isTutorial && (TutorialRes2.CurrentStep == 2 || TutorialRes2.CurrentStep == 4 || TutorialRes2.CurrentStep == 11))
				TutorialRes2.instance.SetStep (TutorialRes2.CurrentStep + 1);
			if (!GameConstan.notFire)
				return;
		}
		gameObject.SetActive (false);
	}

	void Burn () {
		DragButton button = transform.parent.GetComponent<DragButton> ();
		DragButton1 button1 = transform.parent.GetComponent<DragButton1> ();
		if (button) {
			button.burn = true;
			button.MeatCompletel = false;
			DragButton.isBurnt = true;
		}
		if (button1) {
			button1.burn = true;
			button1.MeatCompletel = button1.BurritoComplete = button1.CheeseComplete = false;
			DragButton1.isBurnt = true;
		}
		if (GameSetting.isFinish == 6 || GameSetting.isFinish == 11)
			GameLost.errorPlay = true;
		Transform food = transform.parent.GetChild (0);
		foreach (Transform smoke in food)
			Destroy (smoke.gameObject);
		GameObject burnt = Instantiate (Resources.Load ("burnSmoke") as GameObject);
		burnt.transform.SetParent (food);
		burnt.transform.localPosition = Vector3.zero;
		gameObject.SetActive (false);
	}
}
