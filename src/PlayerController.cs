using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A customer: walks to its counter (_target), orders from the level's foods, waits on its bar, takes the dishes
/// served to it, pays at the counter and leaves; one who waits TIME_CUS seconds leaves unserved.
/// </summary>
public class PlayerController : MonoBehaviour {

	public static bool hungry;
	public static int curr_custom;
	public Transform _target;
	public int indexCustomer;
	public bool isHeart;
	public float _timeLeft;
	public MenuOrder menuOrder;
	public CountTimeOrder timeOrder;

	// The dishes of the main, second and side lines of each restaurant; FoodID1-3 hold the newest of each line.
	static readonly int[][][] lines = {
		new[] { new[] { 1, 2, 3, 4 }, new[] { 5, 6 }, new[] { 8, 9 } },
		new[] { new[] { 1, 2, 3, 4 }, new[] { 7, 8, 11 }, new[] { 12, 13 } }
	};

	ListOrder order;
	Vector3 exit, dest;
	Action arrived;
	bool waiting, left;
	int pay;
	string mood;

	static int[][] Menu {
		get { return lines[GameSetting.Num_Levels < GameConstan.levelRestaurant2 ? 0 : 1]; }
	}

	void Start () {
		exit = transform.localPosition;
		order = _target.GetComponent<ListOrder> ();
		Walk (_target.localPosition, Order);
	}

	void Walk (Vector3 to, Action then) {
		dest = to;
		arrived = then;
		mood = GameConstan.state_MoveCus;
		GetComponent<Animator> ().SetTrigger (mood);
	}

	void Update () {
		if (arrived != null) {
			Vector3 way = dest - transform.localPosition;
			float step = GameConstan.speedCus * 1000 * Time.deltaTime;
			if (way.magnitude > step) {
				transform.localPosition += way / way.magnitude * step;
				return;
			}
			transform.localPosition = dest;
			Action then = arrived;
			arrived = null;
			then ();
			return;
		}
		if (!waiting || GameManage.instance._StateGame || TutorialController.isTutorial || TutorialRes2.isTutorial)
			return;
		_timeLeft += Time.deltaTime;
		// The moods are timed for a patience of time_customer_total seconds.
		float t = _timeLeft * GameConstan.time_customer_total / GameSetting.TIME_CUS;
		Mood (t < GameConstan.time_customer_happy ? GameConstan.State_Cus1 : t < GameConstan.time_customer_sad ? GameConstan.State_Cus2
			: t < GameConstan.time_customer_angry ? GameConstan.State_Cus3 : GameConstan.State_Cus4);
		if (_timeLeft >= GameSetting.TIME_CUS) {
			hungry = true;
			if (GameSetting.isFinish == 5 || GameSetting.isFinish == 8 || GameSetting.isFinish == 13 || GameSetting.isFinish == 14)
				GameLost.errorPlay = true;
			Mood (GameConstan.State_Cus5);
			Leave ();
		}
	}

	void Mood (string state) {
		if (state != mood)
			GetComponent<Animator> ().SetTrigger (mood = state);
	}

	void Order () {
		List<int> foods = new List<int> ();
		int[] newest = { GameSetting.FoodID1, GameSetting.FoodID2, GameSetting.FoodID3 };
		for (int k = 0; k < 3; k++)
			foods.AddRange (Menu[k].Where (id => id <= newest[k]));
		// The tutorial days want the dish their panels show.
		if (TutorialController.isTutorial)
			foods = new List<int> { TutorialController.CurrentStep < 6 ? 1 : 8 };
		else if (TutorialRes2.isTutorial)
			foods = new List<int> { TutorialRes2.CurrentStep < 8 ? 2 : 7 };
		order.idFood = new int[Math.Min (GameSetting.NUM_FOOD, foods.Count)];
		for (int i = 0; i < order.idFood.Length; i++) {
			int j = UnityEngine.Random.Range (0, foods.Count);
			order.idFood[i] = foods[j];
			foods.RemoveAt (j);
			menuOrder.listFood[i].sprite = Resources.Load<Sprite> ("Order/food" + order.idFood[i]);
			menuOrder.listFood[i].gameObject.SetActive (true);
		}
		menuOrder.gameObject.SetActive (true);
		// On heart and gem goals a customer served before its bar is half empty counts.
		isHeart = new[] { 3, 4, 10, 12, 13, 14, 15 }.Contains (GameSetting.isFinish);
		timeOrder._TimeWait = GameSetting.TIME_CUS;
		timeOrder.gameObject.SetActive (true);
		waiting = true;
		Mood (GameConstan.State_Cus1);
		DragButton.TutorialStep (6, 7);
	}

	/// <summary>
	/// Takes a dish if the order still wants it; the customer pays once the whole order is served.
	/// </summary>
	public bool TakeFood (int id) {
		int k = waiting ? Array.IndexOf (order.idFood, id) : -1;
		if (k < 0)
			return false;
		order.idFood[k] = 0;
		menuOrder.SetDone (k);
		pay += Price (id);
		if (!Menu[2].Contains (id))
			Mission (GameConstan.Mission_No3, 1);
		else if (id == Menu[2][0])
			Mission (GameConstan.Mission_No2, 1);
		if (order.idFood.All (i => i == 0))
			Pay ();
		return true;
	}

	// A dish costs its base and every topping on it; the prices are loaded by the stations.
	static int Price (int id) {
		int[][] parts = GameSetting.Num_Levels < GameConstan.levelRestaurant2 ? new[] {
			new[] { GameSetting.PriceBurger + GameSetting.PriceMeat, GameSetting.PriceTomato, GameSetting.PriceLettuce, GameSetting.PriceChesse },
			new[] { GameSetting.PriceHotdog + GameSetting.PriceSausage, GameSetting.PriceKetchup },
			new[] { GameSetting.PriceSoda, GameSetting.PricePotato }
		} : new[] {
			new[] { GameSetting.PriceBurrito + GameSetting.PriceCheese, GameSetting.PriceSalad, GameSetting.PriceGuacaole, GameSetting.PriceChilli },
			new[] { GameSetting.PriceTaco + GameSetting.PriceMeat2, GameSetting.PriceSaldTaco, GameSetting.PriceYorgurt },
			new[] { GameSetting.PriceSoda2, GameSetting.PriceNacho }
		};
		for (int k = 0; k < 3; k++) {
			int i = Array.IndexOf (Menu[k], id);
			if (i >= 0)
				return k < 2 ? parts[k].Take (i + 1).Sum () : parts[k][i];
		}
		return 0;
	}

	void Pay () {
		// Customers served within timeCoutCombo seconds of each other make a combo, and each tips its length.
		GameManage.coutCombo = GameManage.coutTimeCombo < GameSetting.timeCoutCombo ? GameManage.coutCombo + 1 : 0;
		GameManage.coutTimeCombo = 0;
		if (GameManage.coutCombo > 0) {
			pay += GameManage.coutCombo;
			Mission (GameConstan.Mission_No5, 1);
		}
		order.Coins.GetComponent<CoinsEffect> ().AddCoins (pay);
		if (isHeart && (GameSetting.isFinish == 4 || GameSetting.isFinish == 12 || GameSetting.isFinish == 14)) {
			GameSetting.Current_Gems++;
			TopBar.instance.updateProgressGem ();
		} else if (isHeart) {
			GameSetting.Current_Heart++;
			TopBar.instance.updateProgressHeart ();
		}
		curr_custom++;
		Mission (GameConstan.Mission_No1, 1);
		DragButton.TutorialStep (4, 5);
		DragButton.TutorialStep (7, 8);
		Leave ();
	}

	void Leave () {
		waiting = false;
		_timeLeft = 0;
		left = true;
		menuOrder.gameObject.SetActive (false);
		timeOrder.gameObject.SetActive (false);
		_target.GetComponent<ListOrder> ().checkCus = false;
		GameManage.num_customer++;
		Walk (exit, () => Destroy (gameObject));
	}

	public void cupcakeEat () {
		timeOrder.ResetTime = true;
	}

	public void RemoveCharacter () {
		if (!left)
			Leave ();
	}

	/// <summary>
	/// Moves a mission counter (GameConstan.Mission_No*) on by number.
	/// </summary>
	public static void Mission (string content, int number) {
		Database.update_missionCurResult (LoadData.instance.GetCurResult (content) + number, content);
	}
}
