// Scenes 4 and 5: the upgrade screens of restaurants 1 and 2 (item cards, info popup, top bar, tutorial, back).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// Cards in Product_Type / Product_Type1 order: level art field, and for restaurant 2 the UpgradeRestaurant2 id.
	static readonly string[] upgradeArt1 = { "Pan_BurgerLv", "Pan_HotdogLv", "DishBurger", "DishHotdog", "Bun_BurgerLv", "Bun_HotdogLv",
		"BurgerLv", "HotdogLv", "TomatoLv", "ChetckupLv", "CokeLv", "SodaLv", "ChesseLv", "LettuceLv", "PotatoLv", "FriedLv" };
	/// <summary>
	/// Parallel to upgradeArt1 for restaurant 2, in Product_Type1 order; entry i is the level art
	/// field of card i.
	/// </summary>
	static readonly string[] upgradeArt2 = { "Pan_BurritoLv", "Pan_TacoLv", "DishBurrito", "DishTaco", "BurritoLv", "TacoLv",
		"MeatLv", "CheeseLv", "GuacaoleLv", "ChilliLv", "CokeLv", "SodaLv", "YorgurtLv", "SaladLv", "MachineNachoLv", "NachoLv" };
	/// <summary>
	/// idProduct of each restaurant 2 card, which SetInfoProduct1 matches to find the card to
	/// animate; the ids are not in order, so index 6 (MeatLv) gets 8 and index 7 (CheeseLv) gets 7,
	/// while restaurant 1 simply uses i + 1.
	/// </summary>
	static readonly int[] upgradeIds2 = { 1, 2, 3, 4, 5, 6, 8, 7, 10, 11, 16, 13, 12, 9, 15, 14 };

	/// <summary>
	/// Builds an upgrade scene: restaurant 1 uses SetInfoProduct, DragProductUpgrade cards and the
	/// tutorial; restaurant 2 uses SetInfoProduct1 and DragProductUpgrade1 cards with no tutorial;
	/// both share the top bar, back button, backdrop and info popup.
	/// </summary>
	static partial void Upgrade(int restaurant)
	{
		// Built first so that SoundManager.instance is set by Awake before any button can play a
		// click.
		Build.Add<SoundManager>(Build.Obj("SoundManager"));
		var canvas = Build.Obj("Canvas");
		var manage = Build.Add<UpgradeManage>(canvas);
		UpgradeTopBar(canvas);
		Build.Button(canvas, "btnBack", manage.BackMap);
		var items = Build.Obj("Items", canvas);
		var bgBlack = Build.Obj("bgBlack", canvas, false);
		bgBlack.AddComponent<Image>();

		var popup = Build.Obj("InfoProduct", canvas, false);
		// The popup waits to the left at x -1024; SetInfoProduct1 slides it to 0 when enabled and
		// puts it back here when closing.
		popup.transform.localPosition = new Vector3(-1024, 0, 0);
		// These four texts live on the popup and are handed to every card.
		var texts = new[] { Build.Text(popup, "txt1"), Build.Text(popup, "txt2"), Build.Text(popup, "txt3"), Build.Text(popup, "txt4") };
		var nameItem = Build.Text(popup, "nameItem");
		if (restaurant == 1)
		{
			var info = Build.Add<SetInfoProduct>(popup, "nameItem", nameItem, "bgBlack", bgBlack);
			Build.Blanks(info);
			Build.Button(popup, "btnUpgrade", info.Upgrade);
			Build.Button(popup, "btnClose", info.Closed);
			var cards = new List<DragProductUpgrade>();
			for (int i = 0; i < upgradeArt1.Length; i++)
				cards.Add(UpgradeCard<DragProductUpgrade>(items, "_type", (Product_Type)i, i + 1, upgradeArt1[i], popup, texts));
			manage.productUpgrade = cards.ToArray();
			UpgradeTutorial(canvas, cards[0], info);
		}
		else
		{
			var info = Build.Add<SetInfoProduct1>(popup, "nameItem", nameItem, "bgBlack", bgBlack);
			Build.Button(popup, "btnUpgrade", info.Upgrade);
			Build.Button(popup, "btnClose", info.Closed);
			var cards = new List<DragProductUpgrade1>();
			for (int i = 0; i < upgradeArt2.Length; i++)
				cards.Add(UpgradeCard<DragProductUpgrade1>(items, "_type1", (Product_Type1)i, upgradeIds2[i], upgradeArt2[i], popup, texts));
			// SetInfoProduct1.Upgrade walks this array to refresh every card after a purchase.
			manage.productUpgrade1 = cards.ToArray();
		}
	}

	// One card: level art Lv1-3 and Max (its sixth child, which blocks taps at the top level), prices, lock.
	static T UpgradeCard<T>(GameObject parent, string typeField, object type, int id, string artField, GameObject popup, Text[] txt) where T : MonoBehaviour
	{
		// Named by type.ToString(), the name of the enum value.
		var go = Build.Obj(type.ToString(), parent);
		go.AddComponent<Image>();
		// Index 3 is left null so that Max, added after the price objects, lands at index 4 of the
		// level art list.
		var art = new List<GameObject> { Build.Obj("Lv1", go), Build.Obj("Lv2", go, false), Build.Obj("Lv3", go, false), null };
		var price = Build.Obj("objPrice", go);
		price.AddComponent<Image>();
		var priceAll = Build.Obj("objPriceAll", go, false);
		priceAll.AddComponent<Image>();
		art.Add(Build.Obj("Max", go, false));
		// typeField and artField change with the card class and the product, for example _type and
		// Pan_BurgerLv for the first restaurant 1 card.
		var card = Build.Add<T>(go, typeField, type, "idProduct", id, artField, art, "popupInfo", popup,
			"iconLock", Build.Obj("iconLock", go, false), "objPrice", price, "objPriceAll", priceAll,
			"txtPrice", Build.Text(price, "txtPrice"), "txtPriceCoin", Build.Text(priceAll, "txtPriceCoin"),
			"txtPriceGem", Build.Text(priceAll, "txtPriceGem"), "txt1", txt[0], "txt2", txt[1], "txt3", txt[2], "txt4", txt[3]);
		Build.Blanks(card);
		return card;
	}

	// The map's top bar as far as these scenes use it: coins and gems with their shop buttons (hearts as TopBarMap reads them).
	static void UpgradeTopBar(GameObject canvas)
	{
		// Hearts are five children, Heart1 to Heart5 in order; buyHeart, coinPopup and gemPopup
		// are bare objects built inactive under the bar.
		var top = Build.Obj("TopBar", canvas);
		var coins = Build.Obj("Coins", top);
		var gems = Build.Obj("Gems", top);
		var hearts = Build.Obj("Hearts", top);
		var addHeart = Build.Obj("addHeart", hearts);
		addHeart.AddComponent<Image>();
		var heart = new List<GameObject>();
		for (int i = 1; i <= 5; i++)
			heart.Add(Build.Obj("Heart" + i, hearts));
		var bar = Build.Add<TopBarMap>(top, "txtCoins", Build.Text(coins, "txtCoins"), "txtGems", Build.Text(gems, "txtGems"),
			"Heart", heart, "addHeart", addHeart, "txtTimeHeart", Build.Text(hearts, "txtTimeHeart"),
			"buyHeart", Build.Obj("buyHeart", top, false), "coinPopup", Build.Obj("coinPopup", top, false), "gemPopup", Build.Obj("gemPopup", top, false));
		Build.Blanks(bar);
		Build.Button(coins, "btnAddCoins", bar.ShowCoinPopup);
		Build.Button(gems, "btnAddGems", bar.ShowGemPopup);
	}

	// Level 5's walk-through: open the pan, see its level and cook time, buy the next level.
	static void UpgradeTutorial(GameObject canvas, DragProductUpgrade pan, SetInfoProduct popup)
	{
		// Four hidden steps, each with one button that advances the step; the first also opens the
		// pan card, and the last runs the actual upgrade through the popup.
		var go = Build.Obj("TutorialUpgrade", canvas);
		var steps = new List<GameObject>();
		for (int i = 1; i <= 4; i++)
			steps.Add(Build.Obj("Step" + i, go, false));
		var tutorial = Build.Add<TutorialUpgrade>(go, "Tutorial", steps, "pan1", pan.gameObject, "popUp1", popup.gameObject);
		Build.Button(steps[0], "btnPan", () => { pan.ClickItem(); tutorial.SetStep(1); });
		Build.Button(steps[1], "btnLevel", () => tutorial.SetStep(2));
		Build.Button(steps[2], "btnCookTime", () => tutorial.SetStep(3));
		// Upgrade runs before FinishTutorial, so the purchase happens while the tutorial is still
		// active.
		Build.Button(steps[3], "btnUpgrade", () => { popup.Upgrade(); tutorial.FinishTutorial(); });
	}
}
