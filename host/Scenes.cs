// The scenes by build index (GameConstan.id_scene_*) and the prefabs the scripts load, built in code.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(1, () => Menu());
		Engine.RegisterScene(2, () => Map());
		Engine.RegisterScene(3, () => Play(1));
		Engine.RegisterScene(4, () => Upgrade(1));
		Engine.RegisterScene(5, () => Upgrade(2));
		Engine.RegisterScene(6, () => Play(2));
		MenuPrefabs();
		MapPrefabs();
		PlayPrefabs();
		UpgradePrefabs();
	}

	static partial void Menu();
	static partial void Map();
	static partial void Play(int restaurant);
	static partial void Upgrade(int restaurant);
	static partial void MenuPrefabs();
	static partial void MapPrefabs();
	static partial void PlayPrefabs();
	static partial void UpgradePrefabs();
}
