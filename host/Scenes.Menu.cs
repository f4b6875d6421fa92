// Scene 1, the menu: Play (SetData.StartGame), the test switches, and the object kept across scenes (Immortal, TimerHeart).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void Menu()
	{
		Build.Add<SoundManager>(Build.Obj("SoundManager"));
		// One object carries both Immortal and TimerHeart.
		var immortal = Build.Obj("Immortal");
		Build.Add<Immortal>(immortal);
		Build.Add<TimerHeart>(immortal);

		var canvas = Build.Obj("Canvas");
		Build.Add<Canvas>(canvas);
		// MenuController and SetData share the canvas object. SetData's Canvas field points at
		// that same object.
		var menu = Build.Add<MenuController>(canvas);
		var data = Build.Add<SetData>(canvas, "Canvas", canvas);
		Build.Button(canvas, "btnPlay", data.StartGame);
		var unlock = Build.Button(canvas, "btnUnlockAll", menu.ClickUnlock).gameObject;
		// Each of these buttons has a child named "Text" whose component is linked to the script
		// that relabels it.
		Build.Set(menu, "nameBtnUnlockAll", Build.Text(unlock, "Text", "Unlock All Level"));
		Build.Button(canvas, "btnResetUpgrade", data.resetUpgrade);
		Build.Button(canvas, "btnResetGame", data.ResetGame);
		// The database button always passes the same file name to SetDB.
		var db = Build.Button(canvas, "btnDatabase", () => data.SetDB("HamburgerKC.db")).gameObject;
		Build.Set(data, "nameDBButton", Build.Text(db, "Text", "Database Final"));
		var popup = Build.Obj("newVersionPopUp", canvas, false);
		Build.Button(popup, "btnUpdate", menu.openNewVersionFromAppStore);
		Build.Button(popup, "btnCancel", menu.cancelButton);
		Build.Set(menu, "newVersionPopUp", popup);
		Build.Set(menu, "version", Build.Text(canvas, "version"));
		// Blanks runs last, so the links set above are kept.
		Build.Blanks(menu);
	}

	static partial void MenuPrefabs()
	{
		Engine.RegisterPrefab("Loading", () =>
		{
			var root = Build.Obj("Loading");
			Build.Add<Image>(root);
			var logo = Build.Obj("Animlogo", root);
			// The slider and item entries are given GameObjects; Convert turns them into
			// components wherever the fields are component types.
			var anim = Build.Add<LoadingAnimation>(logo, "sliderText", Build.Text(logo, "sliderText").gameObject,
				"slider", Build.Add<Image>(Build.Obj("slider", logo)).gameObject,
				"item", new[] { Build.Obj("item1", logo), Build.Obj("item2", logo), Build.Obj("item3", logo) });
			Build.Blanks(anim);
			return root;
		});
		Engine.RegisterPrefab("Prefab/loading", () =>
		{
			var root = Build.Obj("loading");
			Build.Add<Image>(root);
			return root;
		});
	}
}
