/*
 * Plays first-restaurant levels through the test player's taps, drags and timed waits, and holds
 * helpers that Play2Tests shares through a static using. Play moves from the menu or the map into
 * a level. WaitFor polls a condition on game time, Customer finds the first customer showing an
 * order, and Order reads what that customer wants. Serve turns a food id into the taps and drags
 * that build and deliver it. ServeAll, BurnAndBin and BurnUntilLost build on these. Results are
 * read back from PlayerPrefs, GameSetting statics, UI text and the SQLite file; meat cooks in 7 s,
 * which is why so many waits are 7.1 s.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests : GameTest
{
	// Opens the level's panel on the map (from the menu first) and plays it.
	internal static void Play(int level)
	{
		// From the menu (scene 1), the reached level is raised to at least the target and never
		// lowered. For example, Levels 2 and level 7 give 7, so the map opens the level. From the
		// map, the level is tapped directly.
		if (Engine.SceneIndex == 1)
		{
			PlayerPrefs.SetInt("Levels", Math.Max(level, PlayerPrefs.GetInt("Levels", 1)));
			Fresh.ToMap();
		}
		// The first tap opens the level's panel, Play starts it, and 3.5 s covers loading.
		Player.Tap("Grid/Level" + level);
		Player.Wait(1);
		Player.Tap("btnPlay");
		Player.Wait(3.5f);
	}

	// The upgrades saved by an earlier session are read when the game starts.
	void Restart()
	{
		// Saving first puts every key set in the test into the stored prefs before the fresh start
		// reads them.
		PlayerPrefs.Save();
		Fresh.Start(Data);
	}

	/// <summary>
	/// The condition is checked before any wait, so a condition already met returns at once.
	/// Otherwise the loop waits 0.1 s of game time per pass and fails with "timed out" once the
	/// count reaches the limit: about 600 passes for the default 60 s.
	/// </summary>
	internal static void WaitFor(Func<bool> done, float seconds = 60)
	{
		for (float t = 0; !done(); t += 0.1f)
		{
			Assert.True(t < seconds, "timed out");
			Player.Wait(0.1f);
		}
	}

	// The first customer standing at a counter with an order.
	internal static PlayerController Customer()
	{
		PlayerController customer = null;
		// The lambda assigns the customer it finds to the captured local, so the value that ended
		// the wait is the one returned. A customer counts only while its order bubble is active.
		WaitFor(() => (customer = Object.FindObjectsOfType<PlayerController>().FirstOrDefault(c => c.menuOrder.gameObject.activeSelf)) != null);
		return customer;
	}

	internal static int[] Order(PlayerController customer)
	{
		// Returns the ListOrder array of the customer's counter itself. Callers that serve while
		// looping over it copy it first with ToArray.
		return customer._target.GetComponent<ListOrder>().idFood;
	}

	internal static long Mission(string data, string word)
	{
		// Reads CUR_RESULT of the mission whose CONTENT contains the word. The cast to long fits
		// SQLite integers and throws when no row matches.
		return (long)Fresh.Sql(data, "select CUR_RESULT from MISSION where CONTENT like '%" + word + "%'");
	}

	internal static string PathOf(Component c)
	{
		return Player.PathOf(c.gameObject);
	}

	// Plays the level with boosts picked on its panel, each boost's slot opened and one charge of it bought before.
	internal static void PlayWithBoosts(int level, params string[] boosts)
	{
		foreach (var boost in boosts)
		{
			// The boost's slot is its place in the list plus one: NotFire 1, DoubleCoin 2,
			// FastCook 3. The slot is marked open, its tutorial done, and one charge of the boost
			// owned.
			int slot = Array.IndexOf(new[] { "NotFire", "DoubleCoin", "FastCook" }, boost) + 1;
			PlayerPrefs.SetInt("startBoost" + slot, 1);
			PlayerPrefs.SetInt("TutorialBoost" + slot, 1);
			PlayerPrefs.SetInt("number" + boost, 1);
		}
		// The map must be open with the level's panel showing for the boost icons to be tapped.
		// Play then starts from the map and leaves Levels as it is.
		PlayerPrefs.SetInt("Levels", level);
		Fresh.ToMap();
		Player.Tap("Grid/Level" + level);
		Player.Wait(1);
		foreach (var boost in boosts)
			Player.Tap(boost + "/itemBoost");
		Play(level);
	}

	// Makes a plain burger on the first dish.
	static void MakeBurger()
	{
		// The bun goes on BurgerDish0. After 7.1 s the meat is cooked, and tapping the pan moves
		// it onto the bun, which gives id 1.
		Player.Tap("Kitchen/BurgerBun");
		Player.Tap("Kitchen/Meat");
		Player.Wait(7.1f);
		Player.Tap("Kitchen/RoundPan0");
	}

	// Makes a dish of restaurant 1 on the first pan, dish, glass or basket and serves it.
	static void Serve(PlayerController customer, int id)
	{
		// Id 8 is the cola glass and is never tapped, only waited for. Id 9 is the fries basket
		// and needs the fryer tapped. Ids 1 to 4 are burgers, and higher ids use the hotdog dish.
		string dish = id == 8 ? "Kitchen/Coke1" : id == 9 ? "Fryer/Fries0" : id <= 4 ? "Kitchen/BurgerDish0" : "Kitchen/HotdogDish0";
		if (id == 9)
			Player.Tap("Fryer/Machine");
		if (id < 8)
		{
			bool burger = id <= 4;
			Player.Tap(burger ? "Kitchen/BurgerBun" : "Kitchen/HotdogBun");
			Player.Tap(burger ? "Kitchen/Meat" : "Kitchen/Sausage");
			var pan = Player.Find(burger ? "Kitchen/RoundPan0" : "Kitchen/SquarePan0").GetComponent<DragButton>();
			WaitFor(() => pan.MeatCompletel);
			Player.Tap(PathOf(pan));
			// A burger takes id - 1 toppings from tomato, lettuce, cheese in that order. A hotdog
			// takes ketchup for id 6 and none for id 5.
			foreach (var topping in burger ? new[] { "Tomato", "Lettuce", "Cheese" }.Take(id - 1) : new[] { "Ketchup" }.Take(id - 5))
				Player.Tap("Kitchen/" + topping);
		}
		// The drag waits until the holder carries exactly the ordered id, so a refilling glass or
		// frying basket is given time.
		WaitFor(() => Player.Find(dish).GetComponent<DragOderFood>().idFood == id);
		Player.Drag(dish, PathOf(customer));
	}

	// Serves every dish of the next customers, each made by the restaurant's serve, and collects what they pay.
	internal static void ServeAll(int customers, Action<PlayerController, int> serve)
	{
		for (int n = 0; n < customers; n++)
		{
			// Each customer is awaited in turn. Every ordered id is made and served in order, and
			// the coin is tapped to collect the pay.
			var customer = Customer();
			foreach (int id in Order(customer).ToArray())
				serve(customer, id);
			Player.Tap(PathOf(customer._target) + "/Coin");
		}
	}

	// Leaves the station's food on the first pan till it burns, then bins it for three coins.
	internal static void BurnAndBin(string station, string food, Func<bool> burnt, Func<bool> binned)
	{
		// Food cooks in 7 s and burns by 14 s, so 14.1 s leaves it burnt with smoke showing.
		int coins = GameSetting.Current_Coins;
		Player.Tap("Kitchen/" + station);
		Player.Wait(14.1f);
		Assert.True(burnt());
		Assert.True(Player.Find(food + "/burnSmoke(Clone)").activeSelf);
		// The first path segment names the pan: "RoundPan0/Meat" leads to a tap on
		// Kitchen/RoundPan0, which bins the food for 3 coins, clears the burnt flag and sets the
		// bin flag.
		Player.Tap("Kitchen/" + food.Split('/')[0]);
		Assert.Equal(coins - 3, GameSetting.Current_Coins);
		Assert.False(burnt());
		Assert.True(binned());
		Assert.False(Player.Find(food).activeSelf);
	}

	// Burns the station's food and, given the pan, bins it: the level is lost on that and left for the map.
	internal static void BurnUntilLost(string station, string pan = null)
	{
		Player.Tap("Kitchen/" + station);
		// Without a pan, the level must already be lost by the burn. With a pan, the burn alone
		// must not lose it and the binning tap must.
		Player.Wait(14.2f);
		if (pan != null)
		{
			Assert.False(Player.Find("GameLost").activeSelf);
			Player.Tap("Kitchen/" + pan);
		}
		Assert.True(Player.Find("GameLost").activeSelf);
		// Both kinds of loss show the isError marker before the test returns to the map.
		Assert.True(Player.Find("typeError/isError").activeSelf);
		Player.Tap("GameLost/btnBackMap");
		Player.Wait(3.5f);
	}

	[Fact]
	public void ACustomerOrdersIsServedPaysAtTheCounterAndLeaves()
	{
		// Setting TutorialDay1 skips the level-one tutorial. Level 1 orders a burger (1) or a cola
		// (8), and the order bubble shows the sprite food1 or food8.
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(1);
		var customer = Customer();
		int id = Order(customer)[0];
		Assert.Contains(id, new[] { 1, 8 });
		Assert.Equal("Order/food" + id, customer.menuOrder.listFood[0].sprite.name);

		// The dish it did not order goes back.
		MakeBurger();
		// Dragging the wrong food to the customer leaves it where it was and still filled. The
		// cola wait makes sure both holders are full before the drag.
		var wrong = id == 1 ? "Kitchen/Coke1" : "Kitchen/BurgerDish0";
		WaitFor(() => Player.Find("Coke1/Glass").activeSelf);
		var at = Player.Find(wrong).transform.position;
		Player.Drag(wrong, PathOf(customer));
		Assert.Equal(at, Player.Find(wrong).transform.position);
		Assert.NotEqual(0, Player.Find(wrong).GetComponent<DragOderFood>().idFood);

		Player.Drag(id == 1 ? "Kitchen/BurgerDish0" : "Kitchen/Coke1", PathOf(customer));
		Assert.Equal("Order/done_order", customer.menuOrder.listFood[0].sprite.name);
		// A burger pays 4 for the bun plus 6 for the meat, and a cola pays 5, toward the goal of
		// 15. After 3 s the served customer is destroyed, and its Unity bool reads false.
		int price = id == 1 ? 4 + 6 : 5;
		var coin = PathOf(customer._target) + "/Coin";
		Assert.Equal("+" + price, Fresh.Text(coin + "/txtCoins"));
		Player.Tap(coin);
		Assert.Equal(price + "/15", Fresh.Text("TopBar/txtCoins"));
		Assert.False(Player.Find(coin).activeSelf);
		Player.Wait(3);
		Assert.False(customer);
		Assert.Equal(1, GameManage.num_customer);
	}

	[Fact]
	public void UpgradedCookTimesHalveWithFastCookAndPricesDoubleWithDoubleCoin()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		// TimeMeat 6 takes effect on restart. FastCook halves the cook time, so the meat is not
		// done at 2.9 s and is done at 3.1 s.
		PlayerPrefs.SetInt("TimeMeat", 6);
		Restart();
		PlayWithBoosts(1, "DoubleCoin", "FastCook");
		var customer = Customer();
		int id = Order(customer)[0];
		Player.Tap("Kitchen/BurgerBun");
		Player.Tap("Kitchen/Meat");
		Player.Wait(2.9f);
		Assert.False(Player.Find("Kitchen/RoundPan0").GetComponent<DragButton>().MeatCompletel);
		Player.Wait(0.2f);
		Assert.True(Player.Find("Kitchen/RoundPan0").GetComponent<DragButton>().MeatCompletel);
		Player.Tap("Kitchen/RoundPan0");
		Player.Drag(id == 1 ? "Kitchen/BurgerDish0" : "Kitchen/Coke1", PathOf(customer));
		// DoubleCoin doubles the pay: 10 becomes "+20" and 5 becomes "+10".
		Assert.Equal(id == 1 ? "+20" : "+10", Fresh.Text(PathOf(customer._target) + "/Coin/txtCoins"));
	}

	[Fact]
	public void ToppingsGoOnInTheirOrderAndTheFryerFillsABasket()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		PlayerPrefs.SetInt("TutorialCheese", 1);
		// Level 13 opens every topping and the fryer. The TutorialCheese flag and the 7 s wait let
		// the level settle before cooking.
		Play(13);
		Player.Wait(7);
		var burger = Player.Find("Kitchen/BurgerDish0").GetComponent<DragOderFood>();
		var hotdog = Player.Find("Kitchen/HotdogDish0").GetComponent<DragOderFood>();
		Player.Tap("Kitchen/BurgerBun");
		Player.Tap("Kitchen/HotdogBun");
		Player.Tap("Kitchen/Meat");
		Player.Tap("Kitchen/Sausage");
		Player.Tap("Fryer/Machine");
		Player.Wait(7.1f);
		Player.Tap("Kitchen/RoundPan0");
		Player.Tap("Kitchen/SquarePan0");
		Assert.Equal(new[] { 1, 5 }, new[] { burger.idFood, hotdog.idFood });
		// Lettuce and cheese are rejected before tomato, so the burger stays at 1. In order, all
		// three lead to 4, ketchup makes the hotdog 6, and the fryer fills basket 9.
		Player.Tap("Kitchen/Lettuce");
		Player.Tap("Kitchen/Cheese");
		Assert.Equal(1, burger.idFood);
		Player.Tap("Kitchen/Tomato");
		Player.Tap("Kitchen/Lettuce");
		Player.Tap("Kitchen/Cheese");
		Player.Tap("Kitchen/Ketchup");
		Assert.Equal(new[] { 4, 6 }, new[] { burger.idFood, hotdog.idFood });
		Assert.Equal(9, Player.Find("Fryer/Fries0").GetComponent<DragOderFood>().idFood);
	}

	[Fact]
	public void CustomersServedWithinTheComboTimeOfEachOtherTip()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		// Rank 2 of these upgrades opens a second pan, burger plate and cola cup, so two customers
		// can be served back to back.
		foreach (var key in new[] { "Pan1", "Disk1", "CokeUp" })
			PlayerPrefs.SetInt(key, 2);
		Restart();
		Play(1);
		Assert.True(Player.Find("Kitchen/RoundPan1").activeSelf);
		Assert.True(Player.Find("Kitchen/Coke2").activeSelf);
		var first = Customer();
		WaitFor(() => Object.FindObjectsOfType<PlayerController>().Count(c => c.menuOrder.gameObject.activeSelf) == 2);
		var second = Object.FindObjectsOfType<PlayerController>().Single(c => c != first);
		Player.Tap("Kitchen/BurgerBun");
		Player.Tap("Kitchen/BurgerBun");
		Player.Tap("Kitchen/Meat");
		Player.Tap("Kitchen/Meat");
		Player.Wait(7.1f);
		Player.Tap("Kitchen/RoundPan0");
		Player.Tap("Kitchen/RoundPan1");
		int dish = 0;
		foreach (var customer in new[] { first, second })
		{
			int id = Order(customer)[0];
			Player.Drag(id == 1 ? "Kitchen/BurgerDish" + dish : "Coke2/Cup" + dish, PathOf(customer));
			// The second customer served within the combo time adds a tip of 1. Burger pay of 10
			// shows "+10" and then "+11" (cola: "+5", "+6"). One combo is counted, and the TIPS
			// mission reads 1.
			Assert.Equal("+" + ((id == 1 ? 10 : 5) + dish), Fresh.Text(PathOf(customer._target) + "/Coin/txtCoins"));
			dish++;
		}
		Assert.Equal(1, GameManage.coutCombo);
		Assert.Equal(1, Mission(Data, "TIPS"));
	}

	[Fact]
	public void EveryGoalTypeEndsTheLevelWhenNobodyIsServed()
	{
		// Levels 16-30 hold one level of each goal type (isFinish 1-15).
		PlayerPrefs.SetInt("Levels", 30);
		for (int level = 16; level <= 30; level++)
		{
			// Hearts are set back to 3 on every pass, because each lost level costs one.
			PlayerPrefs.SetInt("PlayerHeart", 3);
			Play(level);
			int goal = GameSetting.isFinish;
			bool timed = new[] { 2, 6, 7, 8, 10 }.Contains(goal);
			// Goals 2, 6, 7, 8 and 10 are timed and show TIME_LEVEL in the goal popup, while the
			// others show CUS_NUM. Goals 5, 8, 13 and 14 go straight to GameLost. Otherwise a
			// timed goal offers more time, and the rest offer more customers.
			string end = new[] { 5, 8, 13, 14 }.Contains(goal) ? "GameLost" : timed ? "NeedTimeBuy" : "NeedCusBuy";
			Assert.Equal("" + Fresh.Sql(Data, "select " + (timed ? "TIME_LEVEL" : "CUS_NUM") + " from GamePlay where LEVELS = " + level), Fresh.Text("GoalPopup/finish"));
			// The wait allows up to 300 s for a level to run out. Declining any offer leads to
			// GameLost, and the map is reloaded for the next level.
			WaitFor(() => new[] { "GameLost", "NeedTimeBuy", "NeedCusBuy" }.Any(p => Player.Find(p).activeSelf), 300);
			Assert.True(Player.Find(end).activeSelf, "level " + level);
			if (end != "GameLost")
				Player.Tap(end + "/btnNo");
			Assert.True(Player.Find("GameLost").activeSelf);
			Player.Tap("GameLost/btnBackMap");
			Player.Wait(3.5f);
		}
	}

	[Fact]
	public void OnHeartGoalsACustomerServedBeforeItsBarIsHalfEmptyCounts()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		PlayerPrefs.SetInt("TutorialTomato", 1);
		// Level 7 uses FastCook. The first customer shows a heart and is served quickly enough to
		// count it, so the bar reads "1/5".
		PlayWithBoosts(7, "FastCook");
		var first = Customer();
		Assert.True(first.timeOrder.transform.Find("heart").gameObject.activeSelf);
		foreach (int id in Order(first).ToArray())
			Serve(first, id);
		Assert.Equal(1, GameSetting.Current_Heart);
		Assert.Equal("1/5", Fresh.Text("TopBar/txtCoins"));
		var second = Customer();
		// Waiting past half of TIME_CUS clears the second customer's heart, so serving that
		// customer leaves the count at 1.
		Player.Wait(GameSetting.TIME_CUS / 2f + 0.1f);
		Assert.False(second.isHeart);
		foreach (int id in Order(second).ToArray())
			Serve(second, id);
		Assert.Equal(1, GameSetting.Current_Heart);
	}

	[Fact]
	public void WinningStarsTheLevelOpensTheNextAndAddsTheCoinsAfterTheWinButton()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(1);
		// With STAR3 set to the largest int, three stars are out of reach. Pay under 20 gives one
		// star, and more gives two.
		GameSetting.STAR3 = int.MaxValue;
		ServeAll(3, Serve);
		WaitFor(() => Player.Find("GameWin").activeSelf, 5);
		int coins = GameSetting.Current_Coins;
		int stars = coins < 20 ? 1 : 2;
		Assert.Equal(stars, PlayerPrefs.GetInt("numberStar1"));
		Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
		Assert.Equal(coins, PlayerPrefs.GetInt("highScoreLevel1"));
		// The wallet stays at 0 until the win screen has been closed.
		Assert.Equal(0, GameConstan.GetCoin());

		// A pending rate prompt and starter pack come first, one a press.
		GameManage.instance.hasRate = GameManage.instance.hasStaterPack = true;
		Player.Wait(3.5f);
		var shown = Build.Get<Image[]>(Player.Find("GameWin").GetComponent<GameWin>(), "imgStar");
		Assert.Equal(stars, shown.Count(star => star.transform.GetChild(0).gameObject.activeSelf));
		Player.Tap("btnGreat");
		Assert.True(Player.Find("Rating(Clone)").activeSelf);
		Assert.Equal("Enjoying the game? Please take a moment to rate it.", Fresh.Text("Rating(Clone)/Text"));
		Player.Tap("btnGreat");
		Assert.True(Player.Find("StarterPack(Clone)").activeSelf);
		Player.Tap("StarterPack(Clone)/btnClose");
		Assert.Equal(coins, GameConstan.GetCoin());
		Player.Wait(4);
		Assert.Equal(2, Engine.SceneIndex);
		Assert.Equal("MapScreen/" + stars + "star", Player.Find("Grid/Level1/star").GetComponent<Image>().sprite.name);
		Assert.True(Player.Find("Grid/Level2").GetComponent<DragSelectLevel>().unlock);
	}

	[Fact]
	public void AReplayedLevelKeepsItsBestStars()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		// DoubleCoin earns three stars on the first play. The replay cannot reach three with STAR3
		// at the maximum, yet the saved count stays 3.
		PlayWithBoosts(1, "DoubleCoin");
		ServeAll(3, Serve);
		WaitFor(() => Player.Find("GameWin").activeSelf, 5);
		Assert.Equal(3, PlayerPrefs.GetInt("numberStar1"));
		Player.Wait(3.5f);
		Player.Tap("btnGreat");
		Player.Wait(4);
		Play(1);
		GameSetting.STAR3 = int.MaxValue;
		ServeAll(3, Serve);
		WaitFor(() => Player.Find("GameWin").activeSelf, 5);
		Assert.Equal(3, PlayerPrefs.GetInt("numberStar1"));
	}

	[Fact]
	public void OutOfCustomersThreeMoreCostTwoGemsElseTheLevelIsLostForAHeart()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(1);
		// After three customers have come and gone, the level offers more customers. Buy with no
		// gems opens the gem screen. With 7 gems, Buy takes 2 and leaves 5.
		WaitFor(() => Player.Find("NeedCusBuy").activeSelf, 120);
		Assert.Equal(3, GameManage.num_customer);
		Assert.True(PlayerController.hungry);
		Player.Tap("NeedCusBuy/btnBuy");
		Assert.True(Player.Find("GemScreen(Clone)").activeSelf);
		GameConstan.AddGem(7);
		Player.Tap("NeedCusBuy/btnBuy");
		Assert.Equal(5, GameConstan.GetGem());
		Assert.False(Player.Find("NeedCusBuy").activeSelf);
		Customer();
		WaitFor(() => Player.Find("NeedCusBuy").activeSelf, 120);
		// Declining loses the level, and hearts go from 3 to 2.
		Player.Tap("NeedCusBuy/btnNo");
		Assert.True(Player.Find("GameLost").activeSelf);
		Assert.Equal(2, GameConstan.GetHeart());

		// With no heart left, Replay offers 5 hearts for 5 gems.
		PlayerPrefs.SetInt("PlayerHeart", 0);
		// With hearts at 0, Replay offers BuyHeart, which spends all 5 gems. The heart count is
		// then 3, and the restarted level has counted no customers yet.
		Player.Tap("GameLost/btnAgain");
		Assert.True(Player.Find("GameLost/BuyHeart").activeSelf);
		Player.Tap("BuyHeart/btnBuy");
		Assert.Equal(0, GameConstan.GetGem());
		Assert.Equal(3, GameConstan.GetHeart());
		Player.Wait(0.1f);
		Assert.False(Player.Find("GameLost").activeSelf);
		Assert.Equal(0, GameManage.num_customer);
	}

	[Fact]
	public void OutOfTimeThirtySecondsCostTwoGemsAndALostLevelGoesBackToTheMap()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		PlayerPrefs.SetInt("TutorialTimer", 1);
		// Level 4 is timed. Its clock runs out while no customer is ordering. Buy spends both gems
		// and sets TIME_LEVEL to 30, and the level runs out again within 40 s.
		GameConstan.AddGem(2);
		Play(4);
		WaitFor(() => Player.Find("NeedTimeBuy").activeSelf, 120);
		Assert.Empty(Object.FindObjectsOfType<PlayerController>().Where(c => c.menuOrder.gameObject.activeSelf));
		Player.Tap("NeedTimeBuy/btnBuy");
		Assert.Equal(0, GameConstan.GetGem());
		Assert.Equal(30, GameSetting.TIME_LEVEL);
		WaitFor(() => Player.Find("NeedTimeBuy").activeSelf, 40);
		Player.Tap("NeedTimeBuy/btnNo");
		Player.Tap("GameLost/btnBackMap");
		Player.Wait(3.5f);
		Assert.Equal(2, Engine.SceneIndex);
		// Declining and going back to the map costs one heart, leaving 2.
		Assert.Equal(2, GameConstan.GetHeart());
	}

	[Fact]
	public void FoodLeftOnThePanBurnsAndTheBinTakesItForThreeCoins()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(1);
		var customer = Customer();
		Serve(customer, Order(customer)[0]);
		Player.Tap(PathOf(customer._target) + "/Coin");
		int coins = GameSetting.Current_Coins;
		// Binning the burnt meat takes 3 of the coins earned from the first customer.
		BurnAndBin("Meat", "RoundPan0/Meat", () => DragButton.isBurnt, () => DragButton.ItemsRecycleBin);

		Player.Tap("Kitchen/BurgerBun");
		// A bare bun dragged to the bin stays on the dish. A finished burger dragged to the bin is
		// taken for 3 more coins, and the check floors the total at 0 with Math.Max. The level is
		// not lost.
		Player.Drag("Kitchen/BurgerDish0", "Kitchen/RecycleBin");
		Assert.True(Player.Find("BurgerDish0/Burger").activeSelf);
		Player.Tap("Kitchen/Meat");
		Player.Wait(7.1f);
		Player.Tap("Kitchen/RoundPan0");
		Player.Drag("Kitchen/BurgerDish0", "Kitchen/RecycleBin");
		Assert.Equal(Math.Max(0, coins - 6), GameSetting.Current_Coins);
		Assert.False(Player.Find("BurgerDish0/Burger").activeSelf);
		Assert.False(Player.Find("GameLost").activeSelf);
	}

	[Fact]
	public void LevelsWithoutBurningOrWithoutTheBinAreLostOnIt()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		PlayerPrefs.SetInt("TutorialBin", 1);
		PlayerPrefs.SetInt("TutorialItemBurn", 1);
		// The tutorial flags skip the bin and burn hints. Level 15 is lost on binning the burnt
		// meat, and level 12 is lost on the burn itself.
		Play(15);
		BurnUntilLost("Meat", "RoundPan0");
		Play(12);
		BurnUntilLost("Meat");
	}

	[Fact]
	public void WithTheNoBurnBoostCookedFoodNeverBurns()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		PlayWithBoosts(1, "NotFire");
		// Picking the boost uses its only charge. The meat is left on the pan for 30 s, stays
		// cooked, and never burns.
		Assert.Equal(0, GameConstan.GetNumberNotFire());
		Player.Tap("Kitchen/Meat");
		Player.Wait(30);
		Assert.False(DragButton.isBurnt);
		Assert.True(Player.Find("Kitchen/RoundPan0").GetComponent<DragButton>().MeatCompletel);
	}

	[Fact]
	public void PauseHoldsTheLevelTillContinueRestartsItOrLeavesForAHeart()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(1);
		Player.Wait(6);
		Player.Tap("btnPause");
		Assert.True(Player.Find("PopupPause").activeSelf);
		// While paused, the timer text does not change for 5 s. The sound button switches off both
		// the music and the saved enableSound flag. Continue starts the countdown again.
		var timer = Fresh.Text("TopBar/txtTimer");
		Player.Wait(5);
		Assert.Equal(timer, Fresh.Text("TopBar/txtTimer"));
		Player.Tap("ButtonSound");
		Assert.False(Player.Find("BackgroundMusic").activeSelf);
		Assert.False(PlayerPrefsX.GetBool("enableSound", true));
		Player.Tap("btnContinue");
		Player.Wait(1.1f);
		Assert.False(Player.Find("PopupPause").activeSelf);
		Assert.NotEqual(timer, Fresh.Text("TopBar/txtTimer"));

		var level = GameManage.instance;
		Player.Tap("btnPause");
		// Restart builds a new GameManage, and the timer is back at 60.
		Player.Tap("btnRestart");
		Player.Wait(0.1f);
		Assert.NotSame(level, GameManage.instance);
		Assert.Equal("60", Fresh.Text("TopBar/txtTimer"));

		// No on the lost-heart popup plays on, and a later pause and Continue do too.
		Player.Wait(6);
		Player.Tap("btnPause");
		Player.Tap("PopupPause/btnBackMap");
		Player.Tap("LostHeart/btnNo");
		Player.Tap("btnPause");
		Player.Tap("btnContinue");
		timer = Fresh.Text("TopBar/txtTimer");
		Player.Wait(1.1f);
		Assert.NotEqual(timer, Fresh.Text("TopBar/txtTimer"));
		Player.Tap("btnPause");
		Player.Tap("PopupPause/btnBackMap");
		// Confirming on LostHeart returns to the map for one heart, leaving 2.
		Assert.True(Player.Find("LostHeart").activeSelf);
		Player.Tap("LostHeart/btnYes");
		Player.Wait(3.5f);
		Assert.Equal(2, Engine.SceneIndex);
		Assert.Equal(2, GameConstan.GetHeart());
	}

	[Fact]
	public void TheCupcakeFeedsTheCustomerWhoHasWaitedLongest()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(1);
		var first = Customer();
		WaitFor(() => Object.FindObjectsOfType<PlayerController>().Count(c => c.menuOrder.gameObject.activeSelf) == 2);
		var second = Object.FindObjectsOfType<PlayerController>().Single(c => c != first);
		// Both customers have waited 10 s. The cupcake goes to the first, so its _timeLeft drops
		// below 0.1 and its bar refills, while the second's stays above 10.
		Player.Wait(10);
		Player.Tap("CupCake");
		Assert.True(first._timeLeft < 0.1f);
		Assert.True(second._timeLeft > 10);
		Assert.True(first.timeOrder.img.fillAmount > 0.99f);
		// One cupcake is spent, taking the count from 5 to 4. Twenty-five seconds later the second
		// customer has left and the first is still there.
		Assert.Equal("4", Fresh.Text("txtCupCake"));
		Assert.Equal(4, PlayerPrefs.GetInt("numberCupCake"));
		Player.Wait(25);
		Assert.True(first);
		Assert.False(second);
	}

	[Fact]
	public void TheCupcakeIsNotSpentOnAServedCustomerWalkingOut()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(1);
		var first = Customer();
		WaitFor(() => Object.FindObjectsOfType<PlayerController>().Count(c => c.menuOrder.gameObject.activeSelf) == 2);
		var second = Object.FindObjectsOfType<PlayerController>().Single(c => c != first);
		// The first customer is served and walking out, so the cupcake goes to the second customer
		// instead.
		Serve(first, Order(first)[0]);
		Player.Tap("CupCake");
		Assert.True(first);
		Assert.True(second._timeLeft < 0.1f);
	}

	[Fact]
	public void TheTutorialOfLevelOneIsPlayedToItsEnd()
	{
		// No tutorial flag is set, so level 1 runs its tutorial. Tutorial2 shows a copy of the
		// pan, and its hand appears once the meat is cooked at 7.1 s.
		Play(1);
		Assert.True(Player.Find("Tutorial0").activeSelf);
		Assert.False(Player.Find("GoalPopup").activeSelf);
		Player.Tap("Kitchen/BurgerBun");
		Assert.True(Player.Find("Tutorial1").activeSelf);
		Player.Tap("Kitchen/Meat");
		Assert.True(Player.Find("Tutorial2/RoundPan0(Clone)").activeSelf);
		Player.Wait(7.1f);
		Assert.True(Player.Find("Tutorial2/hand/Image").activeSelf);
		Player.Tap("Tutorial2/RoundPan0(Clone)");
		Assert.True(Player.Find("Tutorial4").activeSelf);
		var first = Customer();
		Assert.Equal(new[] { 1 }, Order(first));
		Player.Drag("Tutorial4/btnDish1", PathOf(first));
		Assert.True(Player.Find("Tutorial5").activeSelf);
		Player.Tap("Tutorial5/hand");
		// The tutorial burger pays 10 toward 15. The second customer orders cola (8); the cola
		// glass is hidden until the tutorial's cola is served.
		Assert.Equal("10/15", Fresh.Text("TopBar/txtCoins"));
		Assert.True(Player.Find("Tutorial6").activeSelf);

		WaitFor(() => Player.Find("Tutorial7").activeSelf);
		var second = Customer();
		Assert.Equal(new[] { 8 }, Order(second));
		Assert.False(Player.Find("Kitchen/Coke1").activeSelf);
		Player.Drag("Tutorial7/Coke", PathOf(second));
		Assert.True(Player.Find("Tutorial8").activeSelf);
		Assert.True(Player.Find("Kitchen/Coke1").activeSelf);
		Player.Tap(PathOf(second._target) + "/Coin");
		Assert.True(Player.Find("Tutorial9").activeSelf);
		// Tutorial9's OK ends the tutorial and saves TutorialDay1. One more served customer then
		// wins the level.
		Player.Tap("Tutorial9/btnOk");
		Assert.False(TutorialController.isTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialDay1"));

		var third = Customer();
		Serve(third, Order(third)[0]);
		Player.Tap(PathOf(third._target) + "/Coin");
		WaitFor(() => Player.Find("GameWin").activeSelf);
	}

	[Fact]
	public void TheTutorialOfLevelTwoTeachesTheBinBeforeCustomersCome()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(2);
		Assert.True(Player.Find("Tutorial10").activeSelf);
		// Tutorial11 shows a burnt pan. Tapping it and binning the dish moves to Tutorial13, and
		// no customer comes until OK, even after 15 s.
		Player.Tap("Tutorial10/btnNext");
		Assert.True(Player.Find("Tutorial11/btnPanT1").GetComponent<DragButton>().burn);
		Player.Tap("Tutorial11/btnPanT1");
		Assert.True(Player.Find("Tutorial12").activeSelf);
		Player.Drag("Tutorial12/btnDish1", "Kitchen/RecycleBin");
		Assert.True(Player.Find("Tutorial13").activeSelf);
		Player.Wait(15);
		Assert.Empty(Object.FindObjectsOfType<PlayerController>());
		Player.Tap("Tutorial13/btnOk");
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialDay2"));
		Customer();
	}

	[Fact]
	public void ALevelWithANewIngredientShowsItsHintAndHighlightsTheStation()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		// Level 6 brings ketchup in, with tomato still hidden. Within 10 s a starUpgrade object is
		// placed under the ketchup station, its hint shows, and OpenTuongCa is saved.
		Play(6);
		Assert.True(Player.Find("Kitchen/Ketchup").activeSelf);
		Assert.False(Player.Find("Kitchen/Tomato").activeSelf);
		var ketchup = Player.Find("Kitchen/Ketchup").transform;
		WaitFor(() => ketchup.childCount > 0, 10);
		Assert.Equal("starUpgrade(Clone)", ketchup.GetChild(0).name);
		Assert.True(Player.Find("Tutorial21").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("OpenTuongCa"));
		Player.Wait(10);
		// No customer arrives before the hint is accepted. OK then saves TutorialKetchup.
		Assert.Empty(Object.FindObjectsOfType<PlayerController>());
		Player.Tap("Tutorial21/btnOk");
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialKetchup"));
		Customer();
	}

	[Fact]
	public void MissionsMoveOnWithServingCoinsTheBinAndALostLevel()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(1);
		var customer = Customer();
		int id = Order(customer)[0];
		Serve(customer, id);
		Player.Tap(PathOf(customer._target) + "/Coin");
		// One served customer moves SERVE, and moves DRINK or SANDWICH depending on the ordered
		// id. COINS follows the level's coins.
		Assert.Equal(1, Mission(Data, "SERVE"));
		Assert.Equal(id == 8 ? 1 : 0, Mission(Data, "DRINK"));
		Assert.Equal(id == 8 ? 0 : 1, Mission(Data, "SANDWICH"));
		Assert.Equal(GameSetting.Current_Coins, Mission(Data, "COINS"));
		MakeBurger();
		// One binned burger counts for THROW, and declining more customers counts a loss. With
		// only one customer served, TIPS stays at 0.
		Player.Drag("Kitchen/BurgerDish0", "Kitchen/RecycleBin");
		Assert.Equal(1, Mission(Data, "THROW"));
		WaitFor(() => Player.Find("NeedCusBuy").activeSelf, 120);
		Player.Tap("NeedCusBuy/btnNo");
		Assert.Equal(1, Mission(Data, "LOSE"));
		Assert.Equal(0, Mission(Data, "TIPS"));
	}
}
