// The map's popups (boost shop, missions, settings, free gems video) and the shop prefabs (coins, gems, starter pack, free coins/gems).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Registers the builders for the shop-related prefabs; the path strings are the keys that
	/// scripts load them by, as MapPopups does with Prefab/Mission, so each must match its loader
	/// exactly.
	/// </summary>
	static void ShopPrefabs()
	{
		// Coin and gem screens share one builder; the flag becomes BuyCoinGem's isGemPopup and
		// picks which free-reward button is added.
		Engine.RegisterPrefab("Prefab/CoinScreen", () => Shop("CoinScreen", false));
		Engine.RegisterPrefab("Prefab/GemScreen", () => Shop("GemScreen", true));
		Engine.RegisterPrefab("Prefab/StarterPack", () =>
		{
			var root = Build.Obj("StarterPack");
			var pack = root.AddComponent<StarterPackControler>();
			// One IAPManagerBuyLife receives the price text and also handles the buy button, so
			// the shown price and the purchase come from the same component.
			var iap = Build.Add<IAPManagerBuyLife>(root, "startPackPrice", Build.Text(root, "txtPrice"));
			Build.Button(root, "btnBuyStarterPack", () => iap.buyIAPs(""));
			Build.Button(root, "btnClose", pack.closeStarterPack);
			return root;
		});
		Engine.RegisterPrefab("Prefab/FreeCoinGem", () =>
		{
			var root = Build.Obj("FreeCoinGem");
			// The reward popup is built as a hidden child of this prefab and handed to
			// FreeCoinGem, whose WatchVideo and Closed the two buttons call.
			var free = Build.Add<FreeCoinGem>(root, "ReWardPopUp", Reward(root));
			Build.Button(root, "btnWatch", free.WatchVideo);
			Build.Button(root, "btnClose", free.Closed);
			return root;
		});
		Engine.RegisterPrefab("Prefab/Mission", () =>
		{
			var row = Build.Obj("Mission");
			var info = row.AddComponent<MissionInfo>();
			// The completed image is built inactive; only the claim listener below shows it.
			var done = Build.Add<Image>(Build.Obj("imgComplete", row, false)).gameObject;
			var claim = Build.Button(row, "btnClaim_On", info.OnClick, false);
			// Listeners run in the order they were added, so this swap comes after any listener
			// Build.Button attached for info.OnClick: the claim button hides and the completed
			// image appears.
			claim.onClick.AddListener(() => { claim.gameObject.SetActive(false); done.SetActive(true); });
			Build.Set(info, "btnClaim_On", claim);
			// Built with a null action; MissionInfo only receives it as a field.
			Build.Set(info, "btnClaim_Off", Build.Button(row, "btnClaim_Off", null));
			Build.Set(info, "imgComplete", done);
			// Each text object carries the same name as the MissionInfo field it fills.
			foreach (var text in new[] { "txtMissionName", "txtMissionContent", "txtCoins", "txtXP" })
				Build.Set(info, text, Build.Text(row, text));
			return row;
		});
	}

	/// <summary>
	/// Builds one coin or gem screen: both kinds hold all six product buttons, each firing the IAP
	/// purchase and then a BuyCoinGem handler, while the price and currency texts are gathered in
	/// product order for IAPManager.
	/// </summary>
	static GameObject Shop(string name, bool gems)
	{
		var root = Build.Obj(name);
		var shop = Build.Add<BuyCoinGem>(root, "isGemPopup", gems);
		var iap = root.AddComponent<IAPManager>();
		string[] products = { "500Coins", "3000Coins", "6000Coins", "juniorpack", "masterpack", "sounspack" };
		var prices = new Text[6];
		var currencies = new Text[6];
		for (int i = 0; i < 6; i++)
		{
			var button = Build.Button(root, products[i], () => iap.buyIAPs(""));
			// The first three products add coins and the other three gems; for example index 1,
			// 3000Coins, gets addMoreCoin, while index 4, masterpack, gets addMoreGem.
			button.onClick.AddListener(i < 3 ? shop.addMoreCoin : shop.addMoreGem);
			// Price and Currency are built under each button, so index i of both arrays belongs to
			// products[i].
			prices[i] = Build.Text(button.gameObject, "Price");
			currencies[i] = Build.Text(button.gameObject, "Currency");
		}
		Build.Set(iap, "arrayPriceText", prices);
		Build.Set(iap, "arrayCurrencyText", currencies);
		// The starter pack button is stored on BuyCoinGem as its GameObject, not as a Button.
		Build.Set(shop, "starterPackBtn", Build.Button(root, "btnStarterPack", shop.StartterPackShow).gameObject);
		// Only the matching free-reward button exists: gem screens get btnFreeGems, coin screens
		// btnFreeCoins.
		if (gems)
			Build.Button(root, "btnFreeGems", shop.FreeCoinGemShowGem);
		else
			Build.Button(root, "btnFreeCoins", shop.FreeCoinGemShowCoins);
		Build.Button(root, "btnClose", shop.ClosedPopup);
		Build.Blanks(shop);
		return root;
	}

	/// <summary>
	/// Builds a hidden RewardPopUp with a count text and both coin and gem icons under the given
	/// parent; FreeCoinGem and WatchAd each get their own copy.
	/// </summary>
	static GameObject Reward(GameObject parent)
	{
		var go = Build.Obj("RewardPopUp", parent, false);
		var reward = Build.Add<RewardPopUp>(go, "textNumber", Build.Text(go, "textNumber"), "iconCoin", Build.Obj("iconCoin", go), "iconGem", Build.Obj("iconGem", go));
		Build.Button(go, "btnCollect", reward.ClosedPopup);
		return go;
	}

	/// <summary>
	/// Builds the map's popups on the canvas and hooks each to its opener: btnBoostShop and the top
	/// bar's buyHeart for the boost shop, the mission button, btnSetting, and the top bar's
	/// WatchAdsPopup button for the video reward.
	/// </summary>
	static void MapPopups(GameObject canvas, GameObject map, Button mission, TopBarMap bar, GameObject gemShop)
	{
		var shop = BoostShop(canvas, gemShop);
		Build.Set(bar, "buyHeart", shop);
		Build.Button(map, "btnBoostShop", () => shop.SetActive(true));

		var missions = Build.Obj("Missions", canvas, false);
		// MisionManage receives the registered Mission row prefab as its template and the List
		// transform as the grid it fills.
		Build.Add<MisionManage>(missions, "_misson", Resources.Load("Prefab/Mission"), "_Grid", Build.Obj("List", missions).transform);
		Build.Button(missions, "btnClose", () => missions.SetActive(false));
		mission.onClick.AddListener(() => missions.SetActive(true));

		var setting = Settings(canvas);
		Build.Button(map, "btnSetting", () => setting.SetActive(true));

		// The delay popup sits under the top bar and is stored on it before WatchAd is built,
		// because the WatchAd arguments read bar.TimeWatchAds back from the bar; bar.WatchAdsPopup
		// must already be set by the caller, since it is both passed on and given a listener.
		var delay = Build.Obj("DelayTimePopup", bar.gameObject, false);
		Build.Set(bar, "DelayTimePopup", delay);
		Build.Set(bar, "TimeWatchAds", Build.Text(delay, "TimeWatchAds"));
		var watch = Build.Obj("WatchAd", canvas, false);
		var ad = Build.Add<WatchAd>(watch, "ReWardPopUp", Reward(canvas), "WatchAdsPopup", bar.WatchAdsPopup, "DelayTimePopup", delay, "TimeWatchAds", bar.TimeWatchAds);
		Build.Button(watch, "btnWatch", ad.WatchVideo);
		Build.Button(watch, "btnClose", ad.Closed);
		Build.Blanks(ad);
		bar.WatchAdsPopup.onClick.AddListener(() => watch.SetActive(true));
	}

	/// <summary>
	/// Builds the hidden boost shop: six items sharing one InfoBoost panel and one black backdrop,
	/// three gem-bought boosts with their own buy popups, and the heart item bought through
	/// IAPManagerBuyLife.
	/// </summary>
	static GameObject BoostShop(GameObject canvas, GameObject gemShop)
	{
		var go = Build.Obj("BoostShop", canvas, false);
		var shop = go.AddComponent<BoostShopControler>();
		var life = go.AddComponent<IAPManagerBuyLife>();
		var infoGo = Build.Obj("InfoBoost", go, false);
		infoGo.transform.localScale = Vector3.zero;
		var info = Build.Add<InfoBoost>(infoGo, "icon", Build.Add<Image>(Build.Obj("icon", infoGo)), "title", Build.Text(infoGo, "title"), "textContent", Build.Text(infoGo, "textContent"));
		Build.Button(infoGo, "btnClose", info.ClosedInfo);
		var bg = Build.Obj("bgBlack", go, false);

		string[] names = { "Timer", "Customer", "NotFire", "DoubleCoin", "FastCook", "Heart" };
		// Parallel to names: index i of both arrays describes the same item.
		KindBoost[] kinds = { KindBoost.BoostTimer, KindBoost.BoostCustomer, KindBoost.Boost1, KindBoost.Boost2, KindBoost.Boost3, KindBoost.BoostHeart };
		var items = new ItemBoostShop[6];
		for (int i = 0; i < 6; i++)
		{
			var item = Build.Obj(names[i], go);
			items[i] = Build.Add<ItemBoostShop>(item, "kind_Boost", kinds[i], "infoBoost", infoGo, "gemPopup", gemShop, "title", Build.Text(item, "title", names[i]),
				"numberCurrent", Build.Text(item, "numberCurrent"), "iConLock", Build.Obj("iConLock", item, false));
			// Only Timer, Customer and Heart (indices 0, 1 and 5) get an active icon; the three
			// gem boosts start with theirs inactive.
			var icon = Build.Add<Image>(Build.Obj("icon", item, i < 2 || i == 5));
			icon.sprite = Resources.Load<Sprite>("BoostShop/" + names[i]);
			Build.Set(items[i], "icon", icon);
			Build.Button(item, "btnInfo", items[i].ShowInfo);
		}
		// Indices 2 to 4 (NotFire, DoubleCoin, FastCook) are the gem boosts: each gets its own
		// popup with cost 5, the gem shop, the shared backdrop and the whole items array.
		for (int i = 2; i < 5; i++)
		{
			var popup = Build.Obj("Buy" + names[i], go, false);
			popup.transform.localPosition = new Vector3(-1024, 0, 0);
			var buy = Build.Add<BuyBoostShop>(popup, "kindBoost", kinds[i], "cost", 5, "buyCoinGem", gemShop, "bgBlack", bg, "itemBoost", items,
				"title", Build.Text(popup, "title", names[i]), "textContent", Build.Text(popup, "textContent", "Buy 3 for 5 gems"));
			Build.Button(popup, "btnOk", buy.ButtonOk);
			Build.Button(popup, "btnClose", buy.Closed);
			Build.Set(items[i], "buyPopUp", popup);
			// The item's buy button only opens its popup; the purchase is confirmed through the
			// popup's btnOk.
			Build.Set(items[i], "buttonBuy", Build.Button(items[i].gameObject, "btnBuy", () => popup.SetActive(true)).gameObject);
		}
		// The heart item has no popup: its ButtonBuy starts the IAP purchase directly, and that
		// one button object is stored on the item, on IAPManagerBuyLife and on BoostShopControler,
		// which also share the item's numberCurrent text.
		var heart = items[5].gameObject;
		var buyLife = Build.Button(heart, "ButtonBuy", () => life.buyIAPs("")).gameObject;
		Build.Set(items[5], "buttonBuy", buyLife);
		Build.Set(life, "buttonBuy", buyLife);
		Build.Set(life, "numberLife", items[5].numberCurrent);
		Build.Set(life, "lifePrice", Build.Text(buyLife, "Price"));
		Build.Set(life, "lifeCurrency", Build.Text(buyLife, "Currency"));
		Build.Set(shop, "btnBuy", buyLife);
		Build.Set(shop, "numberHeart", items[5].numberCurrent);
		Build.Button(go, "btnClose", shop.closeBoostShop);
		return go;
	}

	/// <summary>
	/// Builds the hidden settings popup; IAPManagerBuyLife is used here only for RestorePurchases,
	/// with the restore button as its buttonBuy.
	/// </summary>
	static GameObject Settings(GameObject canvas)
	{
		var go = Build.Obj("Setting", canvas, false);
		var setting = go.AddComponent<SettingControler>();
		var life = go.AddComponent<IAPManagerBuyLife>();
		var restore = Build.Button(go, "btnRestore", life.RestorePurchases).gameObject;
		Build.Set(life, "buttonBuy", restore);
		Build.Set(setting, "btnRestore", restore);
		Build.Set(setting, "btnFacebook", Build.Button(go, "btnFacebook", setting.LogoutFB).gameObject);
		Build.Set(setting, "btnSuppot", Build.Button(go, "btnSupport", setting.SendEmail).gameObject);
		Build.Button(go, "btnComingSoon", setting.showComingSoon);
		// The coming-soon panel starts hidden and is shown and hidden through SettingControler.
		var soon = Build.Obj("commingSoon", go, false);
		Build.Button(soon, "btnClose", setting.hideComingSoon);
		Build.Set(setting, "commingSoon", soon);
		// Sound and music sliders are built alike; both SettingSoundMusic components take their
		// slider through the sliderSound field, and the callbacks drop v, so the volume methods
		// get the value only through that field.
		foreach (var name in new[] { "SliderSound", "SliderMusic" })
		{
			var slider = Build.Add<Slider>(Build.Obj(name, go));
			// Set before any listener is added, so starting at 1 fires no volume callback.
			slider.value = 1;
			var fill = Build.Obj("Fill", slider.gameObject);
			var volume = Build.Add<SettingSoundMusic>(fill, "sliderSound", slider, "fillSlier", Build.Add<Image>(fill));
			if (name == "SliderSound")
				slider.onValueChanged.AddListener(v => volume.SliderSound());
			else
				slider.onValueChanged.AddListener(v => volume.SliderMusic());
		}
		Build.Button(go, "btnClose", setting.ClosedPopup);
		Build.Blanks(setting);
		return go;
	}
}
