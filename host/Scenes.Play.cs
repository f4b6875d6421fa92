// Scenes 3 and 6, a level: GameManage's tree (customers and counters, top bar, popups) around the kitchen and the
// tutorial of restaurant 1 (restaurant 2 brings its own through Kitchen2), and the prefabs a level loads.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// This is declared without a body here. Play calls it for restaurant 2 with the same
	/// GameManage and canvas that PlayKitchen1 gets for restaurant 1.
	/// </summary>
	static partial void Kitchen2(GameManage manage, GameObject canvas);

	/// <summary>
	/// The shared tree comes first, then the restaurant's kitchen and tutorials, the effects, the
	/// top bar and the popups. Blanks on manage runs last so every link set here stays.
	/// </summary>
	static partial void Play(int restaurant)
	{
		Build.Add<SoundManager>(Build.Obj("SoundManager"));
		// The camera and canvas are tagged so game code can find them by tag.
		Build.Add<Camera>(Build.Obj("Main Camera")).tag = "MainCamera";
		var music = Build.Obj("BackgroundMusic");
		Build.Add<BackgroudMusic>(music, "audioSouce", music);
		var canvas = Build.Obj("Canvas");
		canvas.tag = "GameController";
		Build.Add<Canvas>(canvas);
		var manage = Build.Add<GameManage>(canvas, "backgroundMusic", music);

		// Customers walk from the spawn points to the four counters; the coins run right to left, so that the
		// tutorial's counter 0 pays at coins[3] (HandPointer).
		var background = PlayImage(canvas, "Background");
		var counters = new GameObject[4];
		var coins = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			counters[i] = Build.Obj("Counter" + i, background);
			// Counters sit at x -450, -150, 150 and 450. Counter i's coin is coins[3 - i], so
			// counter 0 pays at coins[3] and counter 3 at coins[0].
			counters[i].transform.localPosition = new Vector3(300 * i - 450, 0, 0);
			coins[3 - i] = PlayImage(counters[i], "Coin", false);
			Build.Add<CoinsEffect>(coins[3 - i], "txtCoins", Build.Text(coins[3 - i], "txtCoins"));
			Build.Add<ListOrder>(counters[i], "Coins", coins[3 - i]);
		}
		var spawns = new[] { Build.Obj("Spawn0", background), Build.Obj("Spawn1", background) };
		// The spawn points lie at ±1000, outside the counters' span.
		spawns[0].transform.localPosition = new Vector3(-1000, 0, 0);
		spawns[1].transform.localPosition = new Vector3(1000, 0, 0);
		// One background serves as both Background and backgroundCruise. Customer1-Customer8 are
		// loaded by the names PlayPrefabs registers.
		PlaySet(manage, "Background", background, "backgroundCruise", background, "tableCruise", PlayImage(canvas, "Table"),
			"ListOrders", counters, "coins", coins, "Spawnpoints", spawns,
			"Player", Enumerable.Range(1, 8).Select(i => Resources.Load<GameObject>("Customer" + i)).ToArray());

		// Each level holds both tutorials; the other restaurant's turns itself off, so a day left midway ends there.
		if (restaurant == 1)
		{
			PlayKitchen1(manage, canvas);
			Build.Add<TutorialRes2>(Build.Obj("TutorialRes2", canvas));
		}
		else
		{
			Kitchen2(manage, canvas);
			Build.Add<TutorialController>(Build.Obj("Tutorial", canvas));
		}
		Build.Add<CupCake>(PlayImage(canvas, "CupCake"), "textNumber", Build.Text(canvas, "txtCupCake"));
		Build.Add<NotFireAnimation>(PlayImage(canvas, "NotFire"), "audioSource", Build.Obj("NotFireSound", canvas));
		Build.Add<DoubleCoinAnimation>(PlayImage(canvas, "DoubleCoin"), "audioSource", Build.Obj("DoubleCoinSound", canvas));

		var goal = Build.Obj("GoalPopup", canvas);
		// GoalPopup has no explicit links, so Blanks fills all of its fields at once.
		Build.Blanks(Build.Add<GoalPopup>(goal));
		var mission = Build.Obj("Missions", canvas, false);
		// _misson gets the loaded Prefab/Mission object and _Grid the List child's Transform.
		Build.Add<MisionManage>(mission, "_misson", Resources.Load("Prefab/Mission"), "_Grid", Build.Obj("List", mission).transform);
		Build.Button(mission, "btnClose", manage.QuitMission);
		var top = Build.Obj("TopBar", canvas);
		var bar = Build.Add<TopBar>(top, "goldPopup", goal, "misson", mission);
		PlaySet(bar, "pasueButton", Build.Button(top, "btnPause", manage.PauseGame).gameObject,
			"missonButton", Build.Button(top, "btnMission", bar.missonClick).gameObject);
		Build.Blanks(bar);

		// The popups are linked to manage only once each builder has finished its tree.
		PlaySet(manage, "goldPopup", goal, "_gameMission", mission, "closed", Build.Obj("Closed", canvas, false),
			"_gameWin", PlayGameWin(canvas, manage), "_gameLose", PlayGameLost(canvas),
			"_CusBuy", PlayNeedBuy(canvas, "NeedCusBuy", manage.NeedCusbuy, manage),
			"_CusBuyTime", PlayNeedBuy(canvas, "NeedTimeBuy", manage.NeedTimeBuy, manage),
			"popupPause", PlayPause(canvas, manage));
		Build.Blanks(manage);
	}

	static void PlayKitchen1(GameManage manage, GameObject canvas)
	{
		var kitchen = Build.Obj("Kitchen", canvas);
		// Each kitchen has three round pans with meat, three square pans with sausages, and three
		// hidden burger dishes and hotdog dishes.
		var rounds = PlayPans(kitchen, "RoundPan", "Meat", DragButton.Function.PanMeat);
		var squares = PlayPans(kitchen, "SquarePan", "Sausage", DragButton.Function.PanSausage);
		var burgers = Enumerable.Range(0, 3).Select(i => PlayDish<DragOderFood>(kitchen, "BurgerDish" + i, "Burger", i, false)).ToArray();
		var hotdogs = Enumerable.Range(0, 3).Select(i => PlayDish<DragOderFood>(kitchen, "HotdogDish" + i, "Hotdog", i, false)).ToArray();
		PlayStation(kitchen, "Meat", DragButton.Function.Meat);
		PlayStation(kitchen, "BurgerBun", DragButton.Function.Burger);
		var hotdogBun = PlayStation(kitchen, "HotdogBun", DragButton.Function.Hotdog);
		PlayStation(kitchen, "CokeMachine", DragButton.Function.Coke);
		// FoodManage gets the hotdog bun station and the first square pan.
		Build.Add<FoodManage>(kitchen, "_hotdog1", hotdogBun, "hotdog2", squares[0]);
		var fryer = Build.Obj("Fryer", kitchen);
		var machine = PlayStation(fryer, "Machine", DragButton.Function.Potato);
		// The fryer's smoke starts hidden under the machine.
		PlayImage(machine, "cookingSmoke", false);
		// The stations that open on later levels are highlighted there.
		foreach (var station in new[] { machine, PlayStation(kitchen, "Sausage", DragButton.Function.Sausage), PlayStation(kitchen, "Lettuce", DragButton.Function.Lectuce),
			PlayStation(kitchen, "Cheese", DragButton.Function.Chesse), PlayStation(kitchen, "Tomato", DragButton.Function.Tomato), PlayStation(kitchen, "Ketchup", DragButton.Function.TuongCa) })
			Build.Add<AnimationNewMaterial>(station);
		var clockMachine = PlayImage(fryer, "ClockMachine", false);
		Build.Add<TimeCooking1>(clockMachine);
		var fries = Enumerable.Range(0, 3).Select(i => PlayImage(fryer, "Fries" + i, false)).ToArray();
		foreach (var f in fries)
			Build.Add<DragOderFood>(f);

		// CokeUp shows one of the three drink counters, with one, two or three glasses.
		var coke1 = PlayCup<DragOderFood>(kitchen, "Coke1", 0, false);
		var coke2 = Build.Obj("Coke2", kitchen, false);
		var coke3 = Build.Obj("Coke3", kitchen, false);
		var cups2 = Enumerable.Range(0, 2).Select(i => PlayCup<DragOderFood>(coke2, "Cup" + i, i, true)).ToArray();
		var cups3 = Enumerable.Range(0, 3).Select(i => PlayCup<DragOderFood>(coke3, "Cup" + i, i, true)).ToArray();
		var bin = PlayImage(kitchen, "RecycleBin");
		Build.Add<Animator>(bin);

		// PlayChildren finds children by the names the builders gave them. Clock_Round, for
		// example, is the "Clock" of RoundPan0-RoundPan2 in that order. A missing child makes it
		// throw.
		PlaySet(manage, "Round_Pan", rounds, "Clock_Round", PlayChildren(rounds, "Clock"), "Meat", PlayChildren(rounds, "Meat"),
			"Square_Pan", squares, "Clock_Square", PlayChildren(squares, "Clock"), "Sausage", PlayChildren(squares, "Sausage"),
			"ListDish_Bugger", burgers, "Bugger", PlayChildren(burgers, "Burger"),
			"ListDish_Hotdog", hotdogs, "Hotdog", PlayChildren(hotdogs, "Hotdog"),
			"Fried", fries, "ClockMachine", clockMachine, "RecycleBin", bin,
			"Coke1", coke1, "Coke2", coke2, "Coke3", coke3, "ClockCoke", coke1.transform.Find("Clock").gameObject,
			"ClockCokeUp1", PlayChildren(cups2, "Clock"), "ClockCokeUp2", PlayChildren(cups3, "Clock"));
		PlayTutorial1(canvas);
	}

	// The panels of TutorialController by step: levels 1 and 2 are played through them, levels 3-15 show a hint.
	static void PlayTutorial1(GameObject canvas)
	{
		var root = Build.Obj("Tutorial", canvas);
		// There are 26 hidden steps, Tutorial0-Tutorial25, indexed the same as
		// TutorialController's step numbers.
		var steps = Enumerable.Range(0, 26).Select(i => Build.Obj("Tutorial" + i, root, false)).ToArray();
		var tutorial = Build.Add<TutorialController>(root, "Tutorial", steps, "handB5", Build.Obj("handB5", root, false), "starAnim", Build.Obj("starAnim", root, false));
		// Step 2 holds the pan, a text panel and a hidden hand image.
		Build.Obj("btnPanT1", steps[2]);
		Build.Text(Build.Obj("Image", steps[2]), "Text");
		Build.Obj("Image", Build.Obj("hand", steps[2]), false);
		// Steps 4 and 12 each show a burger dish with DishID 0.
		PlayDish<DragOderFood>(steps[4], "btnDish1", "Burger", 0, true);
		Build.Add<HandPointer>(PlayImage(steps[5], "hand"));
		var coke = PlayImage(steps[7], "Coke");
		Build.Add<DragOderFood>(coke);
		PlayImage(coke, "Glass");
		Build.Button(steps[9], "btnOk", tutorial.FinishTutorialDay1);
		Build.Button(steps[10], "btnNext", () => tutorial.SetStep(11));
		var pan = PlayImage(steps[11], "btnPanT1");
		PlayImage(pan, "Meat");
		// The tutorial pan sets only FoodID, so PanID keeps its default.
		Build.Add<DragButton>(pan, "FoodID", DragButton.Function.PanMeat);
		PlayDish<DragOderFood>(steps[12], "btnDish1", "Burger", 0, true);
		string[] keys = { "TutorialDay2", "TutorialTimer", "TutorialHeart", "TutorialGem", "TutorialCustomerHungry", "TutorialItemBurn",
			"TutorialBin", "TutorialHotdog", "TutorialKetchup", "TutorialTomato", "TutorialFry", "TutorialLecture", "TutorialCheese" };
		// Step i finishes keys[i - 13]: step 13 ends TutorialDay2 and step 25 ends TutorialCheese.
		// The key is copied per pass so each lambda keeps its own.
		for (int i = 13; i < 26; i++)
		{
			string key = keys[i - 13];
			Build.Button(steps[i], "btnOk", () => tutorial.FinishTutorial(key));
		}
	}

	static GameObject PlayGameWin(GameObject canvas, GameManage manage)
	{
		var go = Build.Obj("GameWin", canvas, false);
		Build.Add<AudioSource>(go);
		var xp = Build.Obj("XP", go);
		// Each of the three stars holds a hidden inner "Star".
		var stars = Enumerable.Range(1, 3).Select(i => PlayImage(go, "star" + i)).ToArray();
		foreach (var star in stars)
			PlayImage(star, "Star", false);
		var win = Build.Add<GameWin>(go, "imgStar", stars, "XPicon", PlayImage(xp, "XPicon"), "txtXP", Build.Text(xp, "txtXP"),
			"character", PlayImage(go, "character"), "btnGreat", Build.Button(go, "btnGreat", manage.GameWin).gameObject);
		Build.Blanks(win);
		return go;
	}

	static GameObject PlayGameLost(GameObject canvas)
	{
		var go = Build.Obj("GameLost", canvas, false);
		// typeError holds the broken rule's icon and its marker.
		var type = Build.Obj("typeError", go);
		// "audio" is given the popup object; if that field is a component type, Convert adds it to
		// the popup.
		var lost = Build.Add<GameLost>(go, "audio", go, "iconTypeLv", PlayImage(go, "iconTypeLv"), "typeError", type, "iconTypeError", PlayImage(type, "iconTypeError"),
			"notErro", Build.Obj("notErro", type), "isError", Build.Obj("isError", type), "heart", Build.Obj("heart", go, false));
		var again = Build.Button(go, "btnAgain", lost.Replay).gameObject;
		var back = Build.Button(go, "btnBackMap", lost.BackMap).gameObject;
		var upgrade = Build.Button(go, "btnUpgrade", lost.UpgradeScene).gameObject;
		var buyHeart = Build.Obj("BuyHeart", go, false);
		var heart = Build.Add<LostHeart>(buyHeart);
		Build.Button(buyHeart, "btnBuy", heart.BuyHeart);
		Build.Button(buyHeart, "btnClose", heart.ClosedPopUp);
		Build.Blanks(heart);
		// Two fields each get the same again, back and upgrade buttons. Set throws if GameLost
		// lacks any listed name.
		PlaySet(lost, "btnAgain", again, "buttontReset", again, "btnBackMap", back, "buttonBackMap", back,
			"UPgradeLost", upgrade, "buttonUpgrade", upgrade, "buyHeart", buyHeart);
		Build.Blanks(lost);
		return go;
	}

	static GameObject PlayNeedBuy(GameObject canvas, string name, System.Action buy, GameManage manage)
	{
		var go = Build.Obj(name, canvas, false);
		Build.Add<NeedBuyCus>(go, "txtGem", Build.Text(go, "txtGem"));
		Build.Button(go, "btnBuy", buy);
		// Listeners run in the order added: GameOver first, then the popup is hidden.
		Build.Button(go, "btnNo", manage.GameOver).onClick.AddListener(() => go.SetActive(false));
		return go;
	}

	static GameObject PlayPause(GameObject canvas, GameManage manage)
	{
		var go = Build.Obj("PopupPause", canvas, false);
		// LostHeart is built beside the pause popup under the canvas, not inside it.
		var lostHeart = Build.Obj("LostHeart", canvas, false);
		var heart = Build.Add<LostHeart>(lostHeart);
		Build.Button(lostHeart, "btnYes", heart.BackMap);
		// No takes the game back where Continue would: ResumeGame pairs with the pause that opened the popup.
		Build.Button(lostHeart, "btnNo", heart.ClosedPopUp).onClick.AddListener(manage.ResumeGame);
		Build.Blanks(heart);
		var pause = Build.Add<PauseGameControll>(go, "lostHeart", lostHeart, "titleLevel", Build.Text(go, "titleLevel"));
		var resume = Build.Button(go, "btnContinue", pause.ContinusGame);
		// Continue calls ContinusGame and then ResumeGame, in that order.
		resume.onClick.AddListener(manage.ResumeGame);
		Build.Button(go, "btnRestart", pause.ResetGame);
		Build.Button(go, "btnBackMap", pause.ClickBackMap);
		Build.Button(go, "btnHome", pause.BackWorldMap);
		// The sound button toggles music on GameManage, then calls ClickSound on the music
		// object's BackgroudMusic.
		Build.Button(go, "ButtonSound", manage.toggleMusic).onClick.AddListener(manage.backgroundMusic.GetComponent<BackgroudMusic>().ClickSound);
		return go;
	}

	// Three pans, each with the food on it (its first child) and its clock.
	static GameObject[] PlayPans(GameObject kitchen, string name, string food, DragButton.Function function)
	{
		// Pan i gets PanID i and starts hidden with its food and clock. The names "Meat",
		// "Sausage" and "Clock" are what PlayChildren later looks up.
		return Enumerable.Range(0, 3).Select(i =>
		{
			var pan = PlayImage(kitchen, name + i, false);
			PlayImage(pan, food, false);
			Build.Add<TimeCooking1>(PlayImage(pan, "Clock", false));
			Build.Add<DragButton>(pan, "FoodID", function, "PanID", i);
			return pan;
		}).ToArray();
	}

	static GameObject PlayDish<T>(GameObject parent, string name, string food, int id, bool shown) where T : DragOderFood
	{
		// shown sets the dish and its food alike.
		var dish = PlayImage(parent, name, shown);
		PlayImage(dish, food, shown);
		Build.Add<T>(dish, "DishID", id);
		return dish;
	}

	static GameObject PlayCup<T>(GameObject parent, string name, int id, bool active) where T : DragOderFood
	{
		// Only the cup takes active; its glass and clock always start hidden.
		var cup = PlayImage(parent, name, active);
		Build.Add<T>(cup, "DishID", id);
		PlayImage(cup, "Glass", false);
		Build.Add<TimeCooking1>(PlayImage(cup, "Clock", false));
		return cup;
	}

	static GameObject PlayStation(GameObject parent, string name, DragButton.Function function)
	{
		var go = PlayImage(parent, name);
		Build.Add<DragButton>(go, "FoodID", function);
		return go;
	}

	static GameObject[] PlayChildren(GameObject[] parents, string name)
	{
		// The results keep the parents' order.
		return parents.Select(p => p.transform.Find(name).gameObject).ToArray();
	}

	static GameObject PlayImage(GameObject parent, string name, bool active = true)
	{
		// A null parent makes a root object, as the prefab factories need.
		var go = Build.Obj(name, parent, active);
		Build.Add<Image>(go);
		return go;
	}

	static void PlaySet(Component c, params object[] fields)
	{
		// Fields are paired as in Build.Add, but on a component that already exists.
		for (int i = 0; i + 1 < fields.Length; i += 2)
			Build.Set(c, (string)fields[i], fields[i + 1]);
	}

	static GameObject PlayClosable(string name)
	{
		var root = PlayImage(null, name);
		Build.Text(root, "Text");
		// The close button only hides the root.
		Build.Button(root, "btnClose", () => root.SetActive(false));
		return root;
	}

	static partial void PlayPrefabs()
	{
		for (int i = 1; i <= 8; i++)
		{
			// The name is copied per pass so each factory builds its own customer.
			string name = "Customer" + i;
			Engine.RegisterPrefab(name, () => PlayCustomer(name));
		}
		Engine.RegisterPrefab("cookingSmoke", () => PlayImage(null, "cookingSmoke"));
		Engine.RegisterPrefab("burnSmoke", () => PlayImage(null, "burnSmoke"));
		// SelfDestroy gets a time of 1 second.
		Engine.RegisterPrefab("StarPartical", () => Build.Add<SelfDestroy>(PlayImage(null, "StarPartical"), "time", 1f).gameObject);
		Engine.RegisterPrefab("OrderEffect/FoodCupCake", () => Build.Add<MoveFoodCupCake>(PlayImage(null, "FoodCupCake")).gameObject);
		Engine.RegisterPrefab("Prefab/Rating", () =>
		{
			var root = PlayClosable("Rating");
			// textContent is the "Text" child PlayClosable made.
			return Build.Add<RatingManager>(root, "textContent", root.transform.Find("Text").gameObject).gameObject;
		});
		Engine.RegisterPrefab("Prefab/Congratualation", () => PlayClosable("Congratualation"));
	}

	// A customer: its order bubble and its waiting bar.
	static GameObject PlayCustomer(string name)
	{
		var root = PlayImage(null, name);
		Build.Add<Animator>(root);
		var player = Build.Add<PlayerController>(root);
		var order = Build.Obj("Order", root, false);
		var bar = Build.Obj("TimeBar", root, false);
		// The order bubble holds three hidden food images. The waiting bar's fill, heart and
		// controller link go to CountTimeOrder, which points back at the customer's
		// PlayerController.
		PlaySet(player, "menuOrder", Build.Add<MenuOrder>(order, "listFood", Enumerable.Range(1, 3).Select(i => PlayImage(order, "Food" + i, false)).ToArray()),
			"timeOrder", Build.Add<CountTimeOrder>(bar, "img", PlayImage(bar, "Fill"), "heart", Build.Obj("heart", bar, false), "_playerControl", player));
		return root;
	}
}
