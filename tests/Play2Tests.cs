/*
 * Plays levels of the second restaurant (31 and up) and checks their burrito, taco, soda and nacho
 * stations, their two tutorial days, prices, burning and binning, and how winning or losing
 * returns to the map. The shared helpers come from PlayTests through the static using: Play,
 * Customer, Order, WaitFor, ServeAll, BurnAndBin and BurnUntilLost. Serve here turns a food id
 * into the taps that build that food, then drags the holder to the customer. ServeAll calls it
 * back once for every ordered id. Prices, indexed by food id, lets tests check the coin text each
 * served customer shows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayTests;

public class Play2Tests : GameTest
{
	// What each dish of restaurant 2 pays at rank 1: burrito 8 + cheese 3, salad 5, guacamole 4, chilli 3; taco 7 + meat 6,
	// taco salad 4, yogurt 3; soda 6; nachos 6.
	static readonly Dictionary<int, int> Prices = new Dictionary<int, int> { { 1, 11 }, { 2, 16 }, { 3, 20 }, { 4, 23 }, { 7, 13 }, { 8, 17 }, { 11, 20 }, { 12, 6 }, { 13, 6 } };

	/// <summary>
	/// Gets the DragButton1 of a pan, whose flags show whether the food on it is cooked or burnt.
	/// </summary>
	static DragButton1 Pan(string path)
	{
		return Player.Find(path).GetComponent<DragButton1>();
	}

	/// <summary>
	/// Gets the id of what a plate, glass or basket holds now. An empty plate reads 0.
	/// </summary>
	static int Food(string dish)
	{
		return Player.Find(dish).GetComponent<DragOderFood1>().idFood;
	}

	/// <summary>
	/// All three tutorial flags are set, so the level starts directly without any tutorial step
	/// from either restaurant.
	/// </summary>
	static void PlayAfterTutorials(int level)
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		PlayerPrefs.SetInt("TutorialRes2Day1", 1);
		PlayerPrefs.SetInt("TutorialRes2Day2", 1);
		Play(level);
	}

	// Makes a burrito with cheese on the first pan and plate.
	static void MakeBurrito()
	{
		// A plate is tapped only if the burrito plate "Bugger0" is still empty (state 0).
		if (GameManage.instance.SetState_ListDish_Bugger["Bugger0"] == 0)
			Player.Tap("Kitchen/Dish");
		Player.Tap("Kitchen/Burrito");
		// Cheese is only accepted on a cooked burrito, and the pan only gives up the burrito once
		// the cheese has melted, so each step waits for the previous one.
		WaitFor(() => Pan("BurritoPan0").BurritoComplete);
		Player.Tap("Kitchen/Cheese");
		WaitFor(() => Pan("BurritoPan0").CheeseComplete);
		Player.Tap("Kitchen/BurritoPan0");
	}

	// Makes a dish of restaurant 2 on the first pan, plate, glass or basket and serves it.
	static void Serve(PlayerController customer, int id)
	{
		// The id picks the holder: 12 is the soda glass, 13 the nacho basket, 1 to 4 the burrito
		// plate, and anything else the taco plate. A burrito takes id - 1 toppings in fixed order,
		// so id 3 gets salad and then guacamole.
		string dish = id == 12 ? "Drinks/Soda" : id == 13 ? "NachoMachine/Nachos0" : id <= 4 ? "Kitchen/BurritoDish0" : "Kitchen/TacoDish0";
		if (id <= 4)
		{
			MakeBurrito();
			foreach (var topping in new[] { "Salad", "Guacamole", "Chilli" }.Take(id - 1))
				Player.Tap("Kitchen/" + topping);
		}
		else if (id == 13)
			Player.Tap("NachoMachine/Machine");
		else if (id != 12)
		{
			// The plate button fills the burrito plate first.
			while (GameManage.instance.SetState_ListDish_Hotdog["Hotdog0"] == 0)
				Player.Tap("Kitchen/Dish");
			// The taco goes on the taco plate, and the meat on its pan. Tapping the cooked meat
			// pan moves the meat onto the taco, which gives id 7.
			Player.Tap("Kitchen/Taco");
			Player.Tap("Kitchen/Meat");
			WaitFor(() => Pan("MeatPan0").MeatCompletel);
			Player.Tap("Kitchen/MeatPan0");
			// Id 7 takes no topping, id 8 takes taco salad, and any other taco id takes taco salad
			// and yogurt (id 11).
			foreach (var topping in new[] { "TacoSalad", "Yogurt" }.Take(id == 7 ? 0 : id == 8 ? 1 : 2))
				Player.Tap("Kitchen/" + topping);
		}
		// This waits until the holder holds exactly the ordered id, which covers soda refills and
		// nacho cooking. WaitFor fails after 60 s.
		WaitFor(() => Food(dish) == id);
		Player.Drag(dish, PathOf(customer));
	}

	[Fact]
	public void TheTutorialOfLevel31IsPlayedToItsEnd()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(31);
		Assert.True(Player.Find("Tutorial0").activeSelf);
		Assert.False(Player.Find("GoalPopup").activeSelf);
		Player.Tap("Kitchen/Dish");
		Assert.True(Player.Find("Tutorial1").activeSelf);
		Player.Tap("Kitchen/Burrito");
		Assert.True(Player.Find("Tutorial2/BurritoPan0(Clone)").activeSelf);
		Player.Wait(7.1f);
		Assert.True(Player.Find("Tutorial3").activeSelf);
		Player.Tap("Kitchen/Cheese");
		Assert.True(Player.Find("Tutorial4/BurritoPan0(Clone)").activeSelf);
		Player.Wait(3.1f);
		Assert.True(Player.Find("Tutorial4/hand/Image").activeSelf);
		Player.Tap("Tutorial4/BurritoPan0(Clone)");
		Assert.True(Player.Find("Tutorial6").activeSelf);
		Assert.Equal(1, Food("Kitchen/BurritoDish0"));
		Player.Tap("Kitchen/Salad");
		Assert.True(Player.Find("Tutorial7").activeSelf);
		Assert.Equal(2, Food("Kitchen/BurritoDish0"));

		// One customer comes, orders the tutorial's dish and waits.
		var customer = Customer();
		Assert.Equal(new[] { 2 }, Order(customer));
		// During the tutorial the customer is still there after 40 s and is the only customer.
		Player.Wait(40);
		Assert.True(customer);
		Assert.Single(Object.FindObjectsOfType<PlayerController>());
		Player.Drag("Tutorial7/btnDish1", PathOf(customer));
		Assert.False(TutorialRes2.isTutorial);
		Assert.False(Player.Find("TutorialRes2").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialRes2Day1"));
		Assert.False(Player.Find("Kitchen/BurritoDish0/Burrito").activeSelf);
		// Id 2 pays 16 (burrito 11 + salad 5) toward the level's goal of 20. Two more served
		// customers then win the level.
		Player.Tap(PathOf(customer._target) + "/Coin");
		Assert.Equal("16/20", Fresh.Text("TopBar/txtCoins"));
		ServeAll(2, Serve);
		WaitFor(() => Player.Find("GameWin").activeSelf, 5);
	}

	[Fact]
	public void TheTutorialOfLevel32IsPlayedToItsEnd()
	{
		// With day 1 done, the day-2 tutorial starts. This time the Dish tap fills the taco plate,
		// not the burrito plate.
		PlayerPrefs.SetInt("TutorialRes2Day1", 1);
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(32);
		Assert.True(Player.Find("Tutorial8").activeSelf);
		Player.Tap("Kitchen/Dish");
		Assert.True(Player.Find("Tutorial9").activeSelf);
		Assert.False(Player.Find("Kitchen/BurritoDish0/Burrito").activeSelf);
		Assert.True(Player.Find("Kitchen/TacoDish0/Taco").activeSelf);
		Player.Tap("Kitchen/Taco");
		Assert.True(Player.Find("Tutorial10").activeSelf);
		Player.Tap("Kitchen/Meat");
		Assert.True(Player.Find("Tutorial11/MeatPan0(Clone)").activeSelf);
		Player.Wait(7.1f);
		Assert.True(Player.Find("Tutorial11/hand/Image").activeSelf);
		Player.Tap("Tutorial11/MeatPan0(Clone)");
		Assert.True(Player.Find("Tutorial13").activeSelf);
		Assert.Equal(7, Food("Kitchen/TacoDish0"));
		var customer = Customer();
		Assert.Equal(new[] { 7 }, Order(customer));
		Player.Drag("Tutorial13/btnDish2", PathOf(customer));
		Assert.False(TutorialRes2.isTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialRes2Day2"));
		Player.Tap(PathOf(customer._target) + "/Coin");
		// The taco with meat pays 7 + 6 = 13 toward the goal of 35. The final call only checks
		// that another customer arrives after the tutorial.
		Assert.Equal("13/35", Fresh.Text("TopBar/txtCoins"));
		Customer();
	}

	[Fact]
	public void WinAndLoseLeadBackToTheMap()
	{
		PlayAfterTutorials(31);
		var customer = Customer();
		// Level 31 orders either a cheese burrito (1) or one with salad (2).
		int id = Order(customer)[0];
		Assert.Contains(id, new[] { 1, 2 });
		Serve(customer, id);
		Assert.Equal("+" + Prices[id], Fresh.Text(PathOf(customer._target) + "/Coin/txtCoins"));
		Player.Tap(PathOf(customer._target) + "/Coin");
		ServeAll(2, Serve);
		WaitFor(() => Player.Find("GameWin").activeSelf, 5);
		// The level's coins are read at the win and compared with the wallet after the map loads;
		// starting from 0, the wallet must equal them.
		int coins = GameSetting.Current_Coins;
		// Winning saves 32 as the reached level. The map then opens level 32 but keeps 33 locked.
		Assert.Equal(32, PlayerPrefs.GetInt("Levels"));
		Player.Wait(3.5f);
		Player.Tap("btnGreat");
		Player.Wait(4);
		Assert.Equal(2, Engine.SceneIndex);
		Assert.Equal(coins, GameConstan.GetCoin());
		Assert.True(Player.Find("Grid/Level32").GetComponent<DragSelectLevel>().unlock);
		Assert.False(Player.Find("Grid/Level33").GetComponent<DragSelectLevel>().unlock);

		// Nobody served: the level is lost, played again, lost again and left for the map.
		Play(32);
		// Scene 6 is where the second restaurant's levels play. The price of 3 for chilli matches
		// the Prices comment.
		Assert.Equal(6, Engine.SceneIndex);
		Assert.Equal(3, GameSetting.PriceChilli);
		WaitFor(() => Player.Find("NeedCusBuy").activeSelf, 120);
		Player.Tap("NeedCusBuy/btnNo");
		Assert.True(Player.Find("GameLost").activeSelf);
		var level = GameManage.instance;
		Player.Tap("GameLost/btnAgain");
		Player.Wait(0.1f);
		// A retry builds a new GameManage instance in the same scene.
		Assert.NotSame(level, GameManage.instance);
		Assert.Equal(6, Engine.SceneIndex);
		WaitFor(() => Player.Find("NeedCusBuy").activeSelf, 120);
		Player.Tap("NeedCusBuy/btnNo");
		Player.Tap("GameLost/btnBackMap");
		Player.Wait(3.5f);
		Assert.Equal(2, Engine.SceneIndex);
		Assert.Equal(32, PlayerPrefs.GetInt("Levels"));
		// Each of the two losses costs one heart, so the three hearts of a fresh start drop to 1.
		Assert.Equal(1, GameConstan.GetHeart());
	}

	[Fact]
	public void ToppingsGoOnInTheirOrderAndEveryStationCooks()
	{
		PlayAfterTutorials(36);
		// The first Dish tap fills the burrito plate and the second fills the taco plate.
		Player.Tap("Kitchen/Dish");
		Player.Tap("Kitchen/Dish");
		Player.Tap("Kitchen/Burrito");
		Player.Tap("Kitchen/Taco");
		Player.Tap("Kitchen/Meat");
		Player.Tap("NachoMachine/Machine");
		// The cheese waits for a cooked burrito, and the plate for melted cheese.
		Player.Tap("Kitchen/Cheese");
		Player.Wait(7.1f);
		Player.Tap("Kitchen/BurritoPan0");
		Assert.Equal(0, Food("Kitchen/BurritoDish0"));
		Player.Tap("Kitchen/Cheese");
		Player.Wait(3.1f);
		Player.Tap("Kitchen/BurritoPan0");
		Player.Tap("Kitchen/MeatPan0");
		Assert.Equal(new[] { 1, 7 }, new[] { Food("Kitchen/BurritoDish0"), Food("Kitchen/TacoDish0") });
		// Guacamole and chilli are rejected before salad, and yogurt is rejected before taco
		// salad, so both plates keep ids 1 and 7.
		Player.Tap("Kitchen/Guacamole");
		Player.Tap("Kitchen/Chilli");
		Player.Tap("Kitchen/Yogurt");
		Assert.Equal(new[] { 1, 7 }, new[] { Food("Kitchen/BurritoDish0"), Food("Kitchen/TacoDish0") });
		foreach (var topping in new[] { "Salad", "Guacamole", "Chilli", "TacoSalad", "Yogurt" })
			Player.Tap("Kitchen/" + topping);
		// In order, the three burrito toppings lead to id 4 and the two taco toppings to id 11.
		Assert.Equal(new[] { 4, 11 }, new[] { Food("Kitchen/BurritoDish0"), Food("Kitchen/TacoDish0") });
		Assert.Equal(13, Food("NachoMachine/Nachos0"));
		Assert.Equal(12, Food("Drinks/Soda"));
	}

	[Fact]
	public void ADishPaysThePricesOfItsParts()
	{
		PlayAfterTutorials(36);
		var customer = Customer();
		var ids = Order(customer).ToArray();
		foreach (int id in ids)
			Serve(customer, id);
		// The coin text is the sum of Prices over every ordered id. For example, a salad burrito
		// with a soda shows 16 + 6 = "+22".
		Assert.Equal("+" + ids.Sum(id => Prices[id]), Fresh.Text(PathOf(customer._target) + "/Coin/txtCoins"));
	}

	[Fact]
	public void TheSaladUpgradeRaisesWhatABurritoWithSaladPays()
	{
		// The upgrade is saved before the fresh start, so it is read when the game starts. The
		// burrito with salad then pays 18, which is 11 plus 7 for salad at rank 2.
		PlayerPrefs.SetInt("SaladUp", 2);
		PlayerPrefs.Save();
		Fresh.Start(Data);
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(31);
		Player.Tap("Kitchen/Dish");
		Player.Tap("Kitchen/Burrito");
		Player.Wait(7.1f);
		Player.Tap("Kitchen/Cheese");
		Player.Wait(3.1f);
		Player.Tap("Tutorial4/BurritoPan0(Clone)");
		Player.Tap("Kitchen/Salad");
		var customer = Customer();
		Player.Drag("Tutorial7/btnDish1", PathOf(customer));
		Assert.Equal("+18", Fresh.Text(PathOf(customer._target) + "/Coin/txtCoins"));
	}

	[Fact]
	public void BurntFoodIsBinnedForThreeCoins()
	{
		PlayAfterTutorials(31);
		var customer = Customer();
		Serve(customer, Order(customer)[0]);
		Player.Tap(PathOf(customer._target) + "/Coin");
		int coins = GameSetting.Current_Coins;
		// Binning a burnt burrito costs 3 coins, measured from the coins left after the first
		// customer pays.
		BurnAndBin("Burrito", "BurritoPan0/Burrito", () => DragButton1.isBurnt, () => DragButton1.ItemsRecycleBin);
		Assert.Equal(coins - 3 + "/20", Fresh.Text("TopBar/txtCoins"));

		// Melted cheese left on the pan burns as well.
		Player.Tap("Kitchen/Burrito");
		Player.Wait(7.1f);
		Player.Tap("Kitchen/Cheese");
		// The burrito has been cooking for 7.1 s. Cheese left 6.2 s after it is added burns the
		// pan, and binning it takes 3 more coins, for a total of 6, without losing the level.
		Player.Wait(6.2f);
		Assert.True(Pan("BurritoPan0").burn);
		Player.Tap("Kitchen/BurritoPan0");
		Assert.Equal(coins - 6, GameSetting.Current_Coins);
		Assert.False(Player.Find("GameLost").activeSelf);
	}

	[Fact]
	public void LevelsWithoutBurningOrWithoutTheBinAreLostOnIt()
	{
		// Level 39 survives the burnt meat but is lost when it is binned. Level 37 is lost as soon
		// as the burrito burns.
		PlayAfterTutorials(39);
		BurnUntilLost("Meat", "MeatPan0");
		Play(37);
		BurnUntilLost("Burrito");
	}

	[Fact]
	public void TheBinUsedOnALevelIsNotHeldAgainstTheNext()
	{
		PlayAfterTutorials(33);
		WaitFor(() => Food("Drinks/Soda") == 12);
		// Binning a full soda sets the bin flag. Leaving through pause and confirming on LostHeart
		// costs a heart.
		Player.Drag("Drinks/Soda", "Kitchen/RecycleBin");
		Assert.True(DragButton1.ItemsRecycleBin);
		Player.Tap("btnPause");
		Player.Tap("PopupPause/btnBackMap");
		Player.Tap("LostHeart/btnYes");
		Player.Wait(3.5f);
		// Level 18 belongs to the first restaurant. It does not start lost because of the bin used
		// earlier, and the hearts stay at 2.
		Play(18);
		Player.Wait(1);
		Assert.False(Player.Find("GameLost").activeSelf);
		Assert.Equal(2, GameConstan.GetHeart());
	}

	[Fact]
	public void ATutorialDayLeftMidwayHoldsNoLevelOfTheFirstRestaurant()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		// The restaurant-2 tutorial is left partway through. Level 30 then runs without it and
		// gets two customers within 20 s.
		Play(31);
		Player.Tap("btnPause");
		Player.Tap("PopupPause/btnBackMap");
		Player.Tap("LostHeart/btnYes");
		Player.Wait(3.5f);
		Play(30);
		Assert.False(TutorialRes2.isTutorial);
		WaitFor(() => Object.FindObjectsOfType<PlayerController>().Length == 2, 20);
	}
}
