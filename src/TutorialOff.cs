/*
 * Maps a tutorial step number from 12 to 18 to a tutorial name and passes that name to
 * TutorialController.instance.FinishTutorial.
 */
using UnityEngine;

public class TutorialOff : MonoBehaviour {
	public int step;

	private string styleStep;
	// Use this for initialization
	void Start () {
	}
	
	private void OffTutorial(){
		switch (step) {
				case 12:
					styleStep = "TutorialDay2";
					break;
				case 13:
					styleStep = "TutorialTimer";
					break;
				case 14:
					styleStep = "TutorialHeart";
					break;
				case 15:
					styleStep = "TutorialGem";
					break;
				case 16:
					styleStep = "TutorialCustomerHungry";
					break;
				case 17:
					styleStep = "TutorialItemBurn";
					break;
				case 18:
					styleStep = "TutorialBin";
			break;

		}
		// For a step outside 12 to 18, styleStep keeps its last value, null on first use, and that
		// value is passed on.
		TutorialController.instance.FinishTutorial (styleStep);
	}

}
