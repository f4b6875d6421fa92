// Scene 6, a level of restaurant 2: its kitchen (the DragButton1 stations, burrito and meat pans, plates, nacho
// machine, soda glasses) and the panels of TutorialRes2; the rest of the level is Play's.
using System.Linq;
using UnityEngine;
using F = DragButton1.Function;

public static partial class Scenes
{
	static partial void Kitchen2(GameManage manage, GameObject canvas)
	{
		var kitchen = Build.Obj("Kitchen", canvas);
		var burritoPans = Pans2(kitchen, "BurritoPan", "Burrito", "PanMeatID", F.PanBurrito);
		var meatPans = Pans2(kitchen, "MeatPan", "Meat", "PanSucsageID", F.PanMeat);
		var burritos = Enumerable.Range(0, 3).Select(i => PlayDish<DragOderFood1>(kitchen, "BurritoDish" + i, "Burrito", i, false)).ToArray();
		var tacos = Enumerable.Range(0, 3).Select(i => PlayDish<DragOderFood1>(kitchen, "TacoDish" + i, "Taco", i, false)).ToArray();
		Station2(kitchen, "Dish", F.Dish);
		Station2(kitchen, "TacoSalad", F.SaladTaco);
		Station2(kitchen, "NachoTray", F.Nacho);
		var fryer = Build.Obj("NachoMachine", kitchen);
		var machine = Station2(fryer, "Machine", F.MachineNacho);
		PlayImage(machine, "cookingSmoke", false);
		var clockMachine = PlayImage(fryer, "ClockMachine", false);
		Build.Add<TimeCooking1>(clockMachine);
		var nachos = Enumerable.Range(0, 3).Select(i => PlayImage(fryer, "Nachos" + i, false)).ToArray();
		foreach (var n in nachos)
			Build.Add<DragOderFood1>(n);
		// Item1-10 are the stations whose art follows their upgrade (GameManage.UpdateImage).
		var items = new[] { Station2(kitchen, "Cheese", F.Cheese), Station2(kitchen, "Meat", F.Meat), Station2(kitchen, "Salad", F.Salad),
			Station2(kitchen, "Guacamole", F.Guacaole), Station2(kitchen, "Burrito", F.Burrito), Station2(kitchen, "Taco", F.Taco),
			Station2(kitchen, "Chilli", F.Chilli), Station2(kitchen, "Yogurt", F.Yorgurt), machine, Station2(kitchen, "Freezer", F.Soda) };
		for (int i = 0; i < items.Length; i++)
			Build.Set(manage, "Item" + (i + 1), items[i]);

		// The Drinks button starts the CokeUp glasses: Soda alone, or the glasses of Soda2 or Soda3.
		var drinks = Build.Obj("Drinks", kitchen);
		var soda = PlayCup<DragOderFood1>(drinks, "Soda", 0, false);
		var soda2 = Build.Obj("Soda2", drinks);
		var soda3 = Build.Obj("Soda3", drinks);
		var cups2 = Enumerable.Range(0, 2).Select(i => PlayCup<DragOderFood1>(soda2, "Cup" + i, i, true)).ToArray();
		var cups3 = Enumerable.Range(0, 3).Select(i => PlayCup<DragOderFood1>(soda3, "Cup" + i, i, true)).ToArray();
		Build.Add<DragButton1>(drinks, "FoodID", F.Coke);
		var bin = PlayImage(kitchen, "RecycleBin");
		Build.Add<Animator>(bin);

		PlaySet(manage, "Round_Pan", burritoPans, "Clock_Round", PlayChildren(burritoPans, "Clock"), "Meat", PlayChildren(burritoPans, "Burrito"),
			"Square_Pan", meatPans, "Clock_Square", PlayChildren(meatPans, "Clock"), "Sausage", PlayChildren(meatPans, "Meat"),
			"ListDish_Bugger", burritos, "Bugger", PlayChildren(burritos, "Burrito"), "ListDish_Hotdog", tacos, "Hotdog", PlayChildren(tacos, "Taco"),
			"Fried", nachos, "ClockMachine", clockMachine, "RecycleBin", bin, "Soda", soda, "ClockCoke", soda.transform.Find("Clock").gameObject,
			"ClockCokeUp1", PlayChildren(cups2, "Clock"), "ClockCokeUp2", PlayChildren(cups3, "Clock"));
		Tutorial2(canvas);
	}

	// The panels of TutorialRes2 by step: day 1 (level 31) steps 0-7, day 2 (level 32) steps 8-13.
	static void Tutorial2(GameObject canvas)
	{
		var root = Build.Obj("TutorialRes2", canvas);
		var steps = Enumerable.Range(0, 14).Select(i => Build.Obj("Tutorial" + i, root, false)).ToArray();
		Build.Add<TutorialRes2>(root, "Tutorial", steps, "starAnim", Build.Obj("starAnim", root, false));
		foreach (var step in new[] { steps[4], steps[11] })
		{
			Build.Text(Build.Obj("Image", step), "Text");
			Build.Obj("Image", Build.Obj("hand", step), false);
		}
		PlayDish<DragOderFood1>(steps[7], "btnDish1", "Burrito", 0, true);
		PlayDish<DragOderFood1>(steps[13], "btnDish2", "Taco", 0, true);
	}

	// Three pans, each with the food on it (its first child, animated while it cooks) and its clock with its sound.
	static GameObject[] Pans2(GameObject kitchen, string name, string food, string idField, F function)
	{
		return Enumerable.Range(0, 3).Select(i =>
		{
			var pan = PlayImage(kitchen, name + i, false);
			Build.Add<Animator>(PlayImage(pan, food, false));
			var clock = PlayImage(pan, "Clock", false);
			Build.Add<TimeCooking1>(clock, "audio", clock);
			Build.Add<DragButton1>(pan, "FoodID", function, idField, i);
			return pan;
		}).ToArray();
	}

	static GameObject Station2(GameObject parent, string name, F function)
	{
		var go = PlayImage(parent, name);
		Build.Add<DragButton1>(go, "FoodID", function);
		return go;
	}
}
