/*
 * Closes the starter pack panel. If the game's win panel is active it calls GameWin, else if the
 * lose panel is active it returns to the map; it then shrinks the pack and destroys it.
 */
using UnityEngine;

public class StarterPackControler : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void closeStarterPack(){
		if (GameManage.instance && GameManage.instance._gameWin.active) {
			GameManage.instance.GameWin ();
		} else if (GameManage.instance && GameManage.instance._gameLose.active) {
			GameLost.intance.BackMap ();
		}
		// Estimated time keeps the tween running even when the game's time scale is paused.
		LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
			Destroy (gameObject);
		});
	}
}
