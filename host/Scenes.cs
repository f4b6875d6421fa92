// The scenes by build index (GameConstan.id_scene_*) and the prefabs the scripts load, built in code.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Maps each build index to its builder, with the two restaurants sharing Play and Upgrade
	/// through an argument, then registers every prefab group.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(1, () => Menu());
		Engine.RegisterScene(GameConstan.id_scene_map, () => Map());
		Engine.RegisterScene(GameConstan.id_scene_gameplay, () => Play(1));
		Engine.RegisterScene(GameConstan.id_scene_upgrade, () => Upgrade(1));
		Engine.RegisterScene(GameConstan.id_scene_upgrade_1, () => Upgrade(2));
		Engine.RegisterScene(GameConstan.id_scene_gameplay_1, () => Play(2));
		MenuPrefabs();
		MapPrefabs();
		PlayPrefabs();
		UpgradePrefabs();
	}

	/// <summary>
	/// Declared without a body; C# drops calls to a partial void method that has no implementing
	/// declaration.
	/// </summary>
	static partial void Menu();
	static partial void Map();
	static partial void Play(int restaurant);
	static partial void Upgrade(int restaurant);
	static partial void MenuPrefabs();
	static partial void MapPrefabs();
	static partial void PlayPrefabs();
	static partial void UpgradePrefabs();
}
