// Scene 2, the map: 60 level buttons, the top bar, the level panel with its boosts, and the map's prefabs.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void Map()
	{
		// Scripts are linked explicitly first and Blanks runs last on each, so no explicit link is
		// replaced by a blank.
		Build.Add<SoundManager>(Build.Obj("SoundManager"));
		var canvas = Build.Obj("Canvas");
		Build.Add<Canvas>(canvas);

		var map = Build.Obj("Map", canvas);
		var grid = Build.Obj("Grid", map);
		// Level1 to Level60 carry ids 1-60 and sit 150 units apart along x, from 150 to 9000.
		var levels = new GameObject[60];
		for (int i = 0; i < 60; i++)
		{
			levels[i] = Level(grid, i + 1);
			levels[i].transform.localPosition = new Vector3(150 * (i + 1), 0, 0);
		}
		Build.Add<LoadData>(map, "grid", grid, "Drag_Level", levels);
		// The waves hang under the map but are handed to the level panel's "wave" field.
		var waves = new[] { Build.Obj("wave1", map), Build.Obj("wave2", map), Build.Obj("wave3", map) };
		// UpgradeButton makes children - 1 parts plus a hidden "open". So btnUpgradeRest1 has
		// part0-part3 and open (5 children) and btnUpgradeRest2 has 4.
		var upgrade1 = UpgradeButton(map, "btnUpgradeRest1", 5);
		var upgrade2 = UpgradeButton(map, "btnUpgradeRest2", 4);
		// A single hidden gem shop under the canvas is shared by all three boost popups of the
		// level panel.
		var gemShop = (GameObject)Object.Instantiate(Resources.Load("Prefab/GemScreen"));
		gemShop.name = "GemShop";
		gemShop.transform.SetParent(canvas.transform);
		gemShop.SetActive(false);
		var panel = LevelPanel(canvas, waves, gemShop);
		var controller = Build.Add<MapController>(map, "_upgrade1", upgrade1, "upgrade2", upgrade2, "levelScreen", panel,
			"textUpgrade", Build.Obj("textUpgrade", map, false));
		// These listeners are added here because the controller exists only after the buttons were
		// made.
		upgrade1.onClick.AddListener(controller.UpgradeSceneRest1);
		upgrade2.onClick.AddListener(controller.UpgradeSceneRest2);
		Build.Button(map, "btnTryNewGame", controller.showTryOutNewGame);
		Build.Button(map, "btnComingSoon", controller.callComingSoon);
		// btnMission gets no listener here; its Text child becomes the controller's textMission.
		var mission = Build.Button(map, "btnMission", null);
		Build.Set(controller, "textMission", Build.Text(mission.gameObject, "txtMission"));
		Build.Blanks(controller);

		var top = Build.Obj("TopBar", canvas);
		var bar = Build.Add<TopBarMap>(top);
		var coins = Build.Obj("Coins", top);
		Build.Button(coins, "btnAddCoin", bar.ShowCoinPopup);
		var gems = Build.Obj("Gems", top);
		Build.Button(gems, "btnAddGem", bar.ShowGemPopup);
		var hearts = Build.Obj("Hearts", top);
		var add = Build.Button(hearts, "btnAddHeart", bar.ClickBuyHeart).gameObject;
		var heart = new GameObject[5];
		for (int i = 0; i < 5; i++)
			heart[i] = Build.Obj("heart" + (i + 1), hearts);
		// Five heart objects, heart1-heart5, are set as one array through Convert.
		Build.Set(bar, "Heart", heart);
		Build.Set(bar, "addHeart", add);
		Build.Set(bar, "txtCoins", Build.Text(coins, "txtCoins"));
		Build.Set(bar, "txtGems", Build.Text(gems, "txtGems"));
		Build.Set(bar, "txtTimeHeart", Build.Text(hearts, "txtTimeHeart"));
		Build.Set(bar, "WatchAdsPopup", Build.Button(top, "WatchAdsPopup", null));
		// Blanks(bar) runs after MapPopups, so any of bar's fields filled there keep their values.
		MapPopups(canvas, map, mission, bar, gemShop);
		Build.Blanks(bar);
	}

	static GameObject Level(GameObject parent, int id)
	{
		var go = Build.Obj("Level" + id, parent);
		// The level object itself is passed as imageButton; if that field is a component type,
		// Convert gives the object's component, adding it if needed. The unlock text shows the
		// level number.
		var level = Build.Add<DragSelectLevel>(go, "idLevel", id, "imageButton", go, "textUnlock", Build.Text(go, "textUnlock", "" + id).gameObject);
		// The Button sits on the level object, so "tap Level12" calls that level's ClickLevel.
		Build.Add<Button>(go).onClick.AddListener(level.ClickLevel);
		Build.Blanks(level);
		return go;
	}

	static Button UpgradeButton(GameObject parent, string name, int children)
	{
		var button = Build.Button(parent, name, null);
		// It starts disabled, so Tap ignores it until game code enables it.
		button.enabled = false;
		for (int i = 0; i < children - 1; i++)
			Build.Obj("part" + i, button.gameObject);
		Build.Obj("open", button.gameObject, false);
		return button;
	}

	static GameObject LevelPanel(GameObject canvas, GameObject[] waves, GameObject gemShop)
	{
		var go = Build.Obj("LevelScreen", canvas, false);
		// The panel starts hidden and placed 1024 units to the left.
		go.transform.localPosition = new Vector3(-1024, 0, 0);
		// The stars are linked before their Images are added; panel.star then reads the same
		// objects back.
		var panel = Build.Add<LevelScreen>(go, "wave", waves, "star", new[] { Build.Obj("star1", go), Build.Obj("star2", go), Build.Obj("star3", go) });
		foreach (var star in panel.star)
			Build.Add<Image>(star);
		Build.Button(go, "btnClose", panel.Closed);
		Build.Button(go, "btnPlay", panel.Play);
		Build.Set(panel, "buttonUpgrade", Build.Button(go, "buttonUpgrade", panel.UpgradeScene).gameObject);
		Build.Set(panel, "btnFacebook", Build.Button(go, "btnFacebook", panel.LoginFBFunctions).gameObject);
		Build.Set(panel, "_FBFunctions", Build.Obj("_FBFunctions", go, false));
		// The selector lambdas pick each boost's use and buy methods. Those can only be bound once
		// Boost has created the component.
		Boost<NotFireBoost>(go, "NotFire", gemShop, b => b.ClickUsed, b => b.ClickBuy);
		Boost<BoostDoubleCoin>(go, "DoubleCoin", gemShop, b => b.ClickUsed, b => b.ClickBuy);
		Boost<BoostFastCook>(go, "FastCook", gemShop, b => b.ClickUsed, b => b.ClickBuy);
		Build.Blanks(panel);
		return go;
	}

	static void Boost<T>(GameObject parent, string name, GameObject gemShop, System.Func<T, System.Action> use, System.Func<T, System.Action> buy) where T : MonoBehaviour
	{
		var go = Build.Obj(name, parent);
		var boost = go.AddComponent<T>();
		// The buy popup is a hidden sibling named "Buy" plus the boost's name, e.g. "BuyNotFire".
		// Its BuyBoost gets that name string as kindBoost.
		var popup = Build.Obj("Buy" + name, parent, false);
		var sell = Build.Add<BuyBoost>(popup, "kindBoost", name, "GemShop", gemShop);
		Build.Button(popup, "btnBuy", sell.ClickBuyBoost);
		Build.Button(popup, "btnClose", sell.ClosedPopup);
		Build.Set(boost, "popUpBuyBoost", popup);
		var used = Build.Obj("UsedBoost", go, false);
		Build.Set(boost, "itemBoost", Build.Button(go, "itemBoost", use(boost)).gameObject);
		// The buy button starts hidden, and so does UsedBoost with its count text.
		Build.Set(boost, "btnBuyBoost", Build.Button(go, "btnBuyBoost", buy(boost), false).gameObject);
		Build.Set(boost, "UsedBoost", used);
		Build.Set(boost, "numberText", Build.Text(used, "numberText"));
		Build.Blanks(boost);
	}

	static partial void MapPrefabs()
	{
		// Shop prefabs are registered first, then the map's own; each factory runs whenever its
		// path is loaded.
		ShopPrefabs();
		Engine.RegisterPrefab("Prefab/Tutorial/TutorialMap", () =>
		{
			var root = Build.Obj("TutorialMap");
			var tutorial = root.AddComponent<TutorialMap>();
			// There are ten hidden steps, Step0-Step9. Step0 advances to step 1, steps 1 and 2
			// hold levels 1 and 2, step 3 plays, step 4 upgrades, and steps 5-7 hold one boost
			// each.
			var steps = new GameObject[10];
			for (int i = 0; i < 10; i++)
				steps[i] = Build.Obj("Step" + i, root, false);
			Build.Set(tutorial, "Tutorial", steps);
			Build.Button(steps[0], "btnNext", () => tutorial.SetStep(1));
			Level(steps[1], 1);
			Level(steps[2], 2);
			Build.Button(steps[3], "btnPlay", tutorial.ClickPlay);
			Build.Button(steps[4], "btnUpgrade", tutorial.ScreenUpgrade);
			for (int i = 1; i <= 3; i++)
			{
				// A copy per pass is needed because the lambdas capture variables: bound to i, all
				// three would see 4 after the loop.
				int boost = i;
				Build.Button(steps[4 + i], "btnBoost", () => { tutorial.TutorialBoost(boost); tutorial.FinishTutorialBoost("TutorialBoost" + boost); });
			}
			return root;
		});
		Engine.RegisterPrefab("Prefab/starUpgrade", () =>
		{
			var star = Build.Obj("starUpgrade");
			Build.Add<Image>(star);
			Build.Add<AudioSource>(star);
			Build.Add<EffectUpgrade>(star);
			return star;
		});
		Engine.RegisterPrefab("Prefab/CommingSoon", () =>
		{
			var root = Build.Obj("CommingSoon");
			Build.Add<Image>(root);
			// Closing only hides the root, so the object stays in the scene.
			Build.Button(root, "btnClose", () => root.SetActive(false));
			return root;
		});
	}
}
