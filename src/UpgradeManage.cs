using UnityEngine;
using System.Collections;

/// <summary>
/// Upgrade scenes (4 and 5): holds the product cards and leads back to the map.
/// </summary>
public class UpgradeManage : MonoBehaviour {

	public static UpgradeManage intance;
	public DragProductUpgrade[] productUpgrade = new DragProductUpgrade[0];
	public DragProductUpgrade1[] productUpgrade1 = new DragProductUpgrade1[0];

	void Awake () {
		intance = this;
	}

	/// <summary>
	/// fromUgrade makes LoadData reopen the current level's panel on the map.
	/// </summary>
	public void BackMap () {
		SoundManager.instance.SoundButtonClick ();
		LoadData.fromUgrade = true;
		loadingDay (transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_map);
	}

	IEnumerator LoadNewScene (int time, int idScene) {
		yield return new WaitForSeconds (time);
		AsyncOperation async = Application.LoadLevelAsync (idScene);
		while (!async.isDone) {
			yield return null;
		}
	}

	public void loadingDay (Transform transform, int timeAnimation, int nextScene) {
		StartCoroutine (LoadNewScene (timeAnimation, nextScene));
		GameObject obj = Instantiate (Resources.Load ("Loading")) as GameObject;
		obj.transform.SetParent (transform);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.FindChild ("Animlogo").GetComponent<LoadingAnimation> ().Animation ();
	}
}
