using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Station button for the first restaurant, the twin of DragButton1; FoodID picks what a tap does. Dish and pan
/// slots move forward through numeric states held in dictionaries on GameManage: a burger dish goes 0 empty, 1 bun,
/// 2 burger (idFood 1), 3 tomato (2), 4 lettuce (3), 5 cheese (4); a hot dog dish 0, 1 bun, 2 hot dog (5), 3 ketchup
/// (6); a pan 0 idle, 1 cooking.
/// </summary>
public class DragButton : MonoBehaviour, IPointerDownHandler {

	public bool MeatCompletel = false;
	public static bool isBurnt = false, ItemsRecycleBin = false;
	public bool burn = false;
	/// <summary>
	/// The index of the pan this button is: a round pan for PanMeat, a square pan for PanSausage.
	/// </summary>
	public int PanID;

	public enum Function
	{
		Sausage,
		TuongCa,
		Tomato,
		Potato,
		Lectuce,
		Chesse,
		Meat,
		Burger,
		Hotdog,
		Coke,
		PanMeat,
		PanSausage,
	}
	public Function FoodID;

	GameManage Manage {
		get { return GameManage.instance; }
	}

	void OnEnable () {
		// Prices come from the Upgrade table (IdProduct, rank), doubled with the double-coin boost.
		switch (FoodID) {
		case Function.Burger: GameSetting.PriceBurger = Price (5, GameSetting.BurgerUp); break;
		case Function.Hotdog: GameSetting.PriceHotdog = Price (6, GameSetting.HotdogUp); break;
		case Function.Meat: GameSetting.PriceMeat = Price (7, GameSetting.MeatUp); break;
		case Function.Sausage: GameSetting.PriceSausage = Price (8, GameSetting.SausageUp); break;
		case Function.Tomato: GameSetting.PriceTomato = Price (9, GameSetting.TomatoUp); break;
		case Function.TuongCa: GameSetting.PriceKetchup = Price (10, GameSetting.ChetkupUp); break;
		case Function.Chesse: GameSetting.PriceChesse = Price (13, GameSetting.CheeseUp); break;
		case Function.Lectuce: GameSetting.PriceLettuce = Price (14, GameSetting.LettuceUp); break;
		case Function.Potato: GameSetting.PricePotato = Price (16, GameSetting.FriedUp); break;
		case Function.Coke:
			GameSetting.PriceSoda = Price (12, GameSetting.SodaUp);
			// The glasses of the CokeUp level start filling with the level.
			foreach (GameObject clock in GameSetting.CokeUp == 1 ? new[] { Manage.ClockCoke } : GameSetting.CokeUp == 2 ? Manage.ClockCokeUp1 : Manage.ClockCokeUp2)
				Cook (clock, GameSetting.TimeSoda);
			break;
		}
	}

	static int Price (int id, int rank) {
		return LoadData.instance.TimerCook (id, rank) * (GameConstan.doubleCoin ? 2 : 1);
	}

	void Start () {
		// An ingredient shows from the level whose foods need it.
		switch (FoodID) {
		case Function.Tomato: gameObject.SetActive (GameSetting.FoodID1 >= 2); break;
		case Function.Lectuce: gameObject.SetActive (GameSetting.FoodID1 >= 3); break;
		case Function.Chesse: gameObject.SetActive (GameSetting.FoodID1 >= 4); break;
		case Function.Sausage:
		case Function.Hotdog: gameObject.SetActive (GameSetting.FoodID2 > 0); break;
		case Function.TuongCa: gameObject.SetActive (GameSetting.FoodID2 >= 6); break;
		case Function.Potato: gameObject.SetActive (GameSetting.FoodID3 >= 9); break;
		}
	}

	public void OnPointerDown (PointerEventData eventData) {
		switch (FoodID) {
		case Function.Meat:
			Fill (Manage.SetState_Round_Pan, "Meat", Manage.Meat, Manage.Clock_Round, GameSetting.TimeMeat);
			TutorialStep (1, 2);
			break;
		case Function.Sausage:
			Fill (Manage.SetState_Square_Pan, "Sausage", Manage.Sausage, Manage.Clock_Square, GameSetting.TimeSausage);
			break;
		case Function.Burger:
			Top (true, 0, 0);
			SoundManager.instance.Sound_Dish ();
			TutorialStep (0, 1);
			break;
		case Function.Hotdog:
			Top (false, 0, 0);
			SoundManager.instance.Sound_Dish ();
			break;
		case Function.Tomato:
			Top (true, 2, 2);
			SoundManager.instance.Sound_TapFood ();
			break;
		case Function.Lectuce:
			Top (true, 3, 3);
			SoundManager.instance.Sound_Salad ();
			break;
		case Function.Chesse:
			Top (true, 4, 4);
			SoundManager.instance.Sound_Cheese ();
			break;
		case Function.TuongCa:
			Top (false, 2, 6);
			SoundManager.instance.Sound_TapFood ();
			break;
		case Function.PanMeat:
		case Function.PanSausage:
			bool round = FoodID == Function.PanMeat;
			// Cooked food goes onto the first dish holding a bun; burnt food is thrown away.
			if (MeatCompletel && Top (round, 1, round ? 1 : 5)) {
				MeatCompletel = false;
				Clear (round);
				SoundManager.instance.Sound_TapFood ();
				TutorialStep (3, 4);
			} else if (burn) {
				burn = false;
				isBurnt = false;
				Clear (round);
				Throw ();
				TutorialStep (11, 12);
			}
			break;
		case Function.Potato:
			// The fryer starts while idle and one of its MachineUp baskets is empty.
			for (int i = 0; i < GameSetting.MachineUp && Manage.StateMachine["Machine"] == 0; i++)
				if (Manage.List_Fried["Fried" + i] == 0) {
					Manage.StateMachine["Machine"] = 1;
					Manage.ClockMachine.transform.parent.FindChild ("Machine/cookingSmoke").gameObject.SetActive (true);
					Cook (Manage.ClockMachine, GameSetting.TimeFried);
				}
			SoundManager.instance.Sound_TapFood ();
			break;
		}
	}

	// Puts raw food on the first idle pan and starts its clock.
	void Fill (Dictionary<string, int> pans, string key, Image[] food, GameObject[] clocks, float time) {
		int i = Next (pans, key, 0, 1);
		if (i < 0)
			return;
		food[i].gameObject.SetActive (true);
		food[i].sprite = Resources.Load<Sprite> (key.ToLower ());
		GameObject smoke = Instantiate (Resources.Load ("cookingSmoke") as GameObject);
		smoke.transform.SetParent (food[i].transform);
		smoke.transform.localPosition = Vector3.zero;
		Cook (clocks[i], time);
		SoundManager.instance.Sound_Meat ();
	}

	// Puts the next part on the first burger (or hot dog) dish in state from; the dish now holds food.
	bool Top (bool burger, int from, int food) {
		int i = Next (burger ? Manage.SetState_ListDish_Bugger : Manage.SetState_ListDish_Hotdog, burger ? "Bugger" : "Hotdog", from, from + 1);
		if (i < 0)
			return false;
		Image image = (burger ? Manage.Bugger : Manage.Hotdog)[i];
		image.gameObject.SetActive (true);
		image.sprite = Resources.Load<Sprite> ((burger ? "burger_" : "hotdog_") + (from + 1));
		(burger ? Manage.ListDish_Bugger : Manage.ListDish_Hotdog)[i].GetComponent<DragOderFood> ().idFood = food;
		return true;
	}

	// Moves the first slot key+i in state from to state to and returns i, or -1 if there is none.
	static int Next (Dictionary<string, int> slots, string key, int from, int to) {
		for (int i = 0; slots.ContainsKey (key + i); i++)
			if (slots[key + i] == from) {
				slots[key + i] = to;
				return i;
			}
		return -1;
	}

	// Empties this pan: its slot goes idle, its food, smoke and clock go away.
	void Clear (bool round) {
		(round ? Manage.SetState_Round_Pan : Manage.SetState_Square_Pan)[(round ? "Meat" : "Sausage") + PanID] = 0;
		Image food = (round ? Manage.Meat : Manage.Sausage)[PanID];
		food.gameObject.SetActive (false);
		foreach (Transform smoke in food.transform)
			Destroy (smoke.gameObject);
		(round ? Manage.Clock_Round : Manage.Clock_Square)[PanID].SetActive (false);
	}

	/// <summary>
	/// Starts a station's clock for time seconds, half that with the fast-cook boost.
	/// </summary>
	public static void Cook (GameObject clock, float time) {
		clock.SetActive (true);
		clock.GetComponent<TimeCooking1> ()._timeNum = GameConstan.fastCooking ? time / 2 : time;
	}

	/// <summary>
	/// Throwing food in the recycle bin costs 3 coins; levels without the bin are lost.
	/// </summary>
	public static void Throw () {
		GameSetting.Current_Coins = Mathf.Clamp (GameSetting.Current_Coins - GameConstan.coinRecycleBin, 0, int.MaxValue);
		TopBar.instance.updateProgressCoin ();
		GameManage.instance.RecycleBin.GetComponent<Animator> ().SetTrigger ("Open");
		SoundManager.instance.SoundRecycleBin ();
		if (GameSetting.Num_Levels < GameConstan.levelRestaurant2)
			ItemsRecycleBin = true;
		else
			DragButton1.ItemsRecycleBin = true;
		PlayerController.Mission (GameConstan.Mission_No7, 1);
		if (GameSetting.isFinish == 7 || GameSetting.isFinish == 9 || GameSetting.isFinish == 12 || GameSetting.isFinish == 15) {
			GameLost.errorPlay = true;
			GameManage.instance._gameLose.SetActive (true);
		}
	}

	/// <summary>
	/// Moves the tutorial on to next when it waits at step at.
	/// </summary>
	public static void TutorialStep (int at, int next) {
		if (TutorialController.isTutorial && TutorialController.CurrentStep == at)
			TutorialController.instance.SetStep (next);
	}
}
