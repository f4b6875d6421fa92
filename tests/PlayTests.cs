using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests : GameTest
{
	public PlayTests()
	{
		Fresh.Start(Data);
		var err = new System.IO.StreamWriter("/tmp/err-" + GetType().Name + ".txt", true) { AutoFlush = true };
		Console.SetError(err);
	}

	// Opens the level's panel on the map and plays it.
	static void Play(int level)
	{
		PlayerPrefs.SetInt("Levels", level);
		Fresh.ToMap();
		Player.Tap("Grid/Level" + level);
		Player.Wait(1);
		Player.Tap("btnPlay");
		Player.Wait(3.5f);
	}

	static void WaitFor(Func<bool> done, float seconds = 60)
	{
		for (float t = 0; !done(); t += 0.1f)
		{
			Assert.True(t < seconds, "timed out");
			Player.Wait(0.1f);
		}
	}

	// The first customer standing at a counter with an order.
	static PlayerController Customer()
	{
		PlayerController customer = null;
		WaitFor(() => (customer = Object.FindObjectsOfType<PlayerController>().FirstOrDefault(c => c.menuOrder.gameObject.activeSelf)) != null);
		return customer;
	}

	static int[] Order(PlayerController customer)
	{
		return customer._target.GetComponent<ListOrder>().idFood;
	}

	static string PathOf(Component c)
	{
		return Player.PathOf(c.gameObject);
	}

	// Makes a dish of restaurant 1 on the first pan and dish and serves it: a burger with its toppings, a hot dog, a coke.
	static void Serve(PlayerController customer, int id)
	{
		if (id == 8)
		{
			WaitFor(() => Player.Find("Coke1/Glass").activeSelf);
			Player.Drag("Kitchen/Coke1", PathOf(customer));
			return;
		}
		bool burger = id <= 4;
		Player.Tap(burger ? "Kitchen/BurgerBun" : "Kitchen/HotdogBun");
		Player.Tap(burger ? "Kitchen/Meat" : "Kitchen/Sausage");
		Player.Wait(7.1f);
		Player.Tap(burger ? "Kitchen/RoundPan0" : "Kitchen/SquarePan0");
		foreach (var topping in new[] { "Lettuce", "Cheese", "Tomato" }.Take(burger ? id - 1 : 0).Concat(id == 6 ? new[] { "Ketchup" } : new string[0]))
			Player.Tap("Kitchen/" + topping);
		Player.Drag(burger ? "Kitchen/BurgerDish0" : "Kitchen/HotdogDish0", PathOf(customer));
	}

	[Fact]
	public void ACustomerOrdersIsServedPaysAtTheCounterAndLeaves()
	{
		PlayerPrefs.SetInt("TutorialDay1", 1);
		Play(1);
		var customer = Customer();
		int id = Order(customer)[0];
		Assert.Contains(id, new[] { 1, 8 });
		Assert.Equal("Order/food" + id, customer.menuOrder.listFood[0].sprite.name);

		// The dish it did not order goes back.
		Player.Tap("Kitchen/BurgerBun");
		Player.Tap("Kitchen/Meat");
		Player.Wait(7.1f);
		Player.Tap("Kitchen/RoundPan0");
		var wrong = id == 1 ? "Kitchen/Coke1" : "Kitchen/BurgerDish0";
		WaitFor(() => Player.Find("Coke1/Glass").activeSelf);
		var at = Player.Find(wrong).transform.position;
		Player.Drag(wrong, PathOf(customer));
		Assert.Equal(at, Player.Find(wrong).transform.position);
		Assert.NotEqual(0, Player.Find(wrong).GetComponent<DragOderFood>().idFood);

		Player.Drag(id == 1 ? "Kitchen/BurgerDish0" : "Kitchen/Coke1", PathOf(customer));
		Assert.Equal("Order/done_order", customer.menuOrder.listFood[0].sprite.name);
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
	public void TheTutorialOfLevelOneIsPlayedToItsEnd()
	{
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
		Play(6);
		Assert.True(Player.Find("Kitchen/Ketchup").activeSelf);
		Assert.False(Player.Find("Kitchen/Tomato").activeSelf);
		Player.Wait(7);
		for (int i = 0; i < 40; i++) { Player.Wait(0.1f); Console.Error.WriteLine(Time.time + " " + Player.Find("Kitchen/Ketchup").transform.childCount + " " + Player.Find("Kitchen/Ketchup").transform.localScale); }
		Assert.True(Player.Find("Tutorial21").activeSelf);
		Assert.Equal("starUpgrade(Clone)", Player.Find("Kitchen/Ketchup").transform.GetChild(0).name);
		Assert.Equal(1, PlayerPrefs.GetInt("OpenTuongCa"));
		Player.Wait(10);
		Assert.Empty(Object.FindObjectsOfType<PlayerController>());
		Player.Tap("Tutorial21/btnOk");
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialKetchup"));
		Customer();
	}
}
