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
		Assert.Equal("+" + price, Fresh.Text("Counter0/Coin/txtCoins"));
		Player.Tap("Counter0/Coin");
		Assert.Equal(price + "/15", Fresh.Text("TopBar/txtCoins"));
		Assert.False(Player.Find("Counter0/Coin").activeSelf);
		Player.Wait(2);
		Assert.False(customer);
		Assert.Equal(1, GameManage.num_customer);
	}
}
