using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level button on the map; LoadData.Start fills it from the saved progress.
/// </summary>
public class DragSelectLevel : MonoBehaviour {

	public int idLevel;
	public Image imageButton;
	public Image star;
	public GameObject textLock;
	public GameObject textUnlock;
	public bool unlock;
	public int numberStar;

	public void ClickLevel () {
		if (!unlock) return;
		SoundManager.instance.SoundButtonClick ();
		AutoClickLevel ();
	}

	/// <summary>
	/// Loads the level's data and opens the level panel.
	/// </summary>
	public void AutoClickLevel () {
		GameSetting.Num_Levels = idLevel;
		LevelScreen.numberStar = numberStar;
		LoadData.instance.LoadInfoGameplay (idLevel);
		LoadData.instance.LoadTimeCharacterRandom (idLevel);
		LoadData.instance.LoadFood (idLevel);
		MapController.instance.levelScreen.SetActive (true);
		// The second map tutorial waits at step 2 for level 2 to be picked; the first one is moved
		// on by LevelScreen.
		if (TutorialMap.instance && TutorialMap.isTutorialMap && TutorialMap.currentStep == 2) {
			TutorialMap.instance.FinishTutorial ("TutorialMap2");
		}
	}
}
