/*
 * Plays a one-time highlight on a food button when a given level opens with that food on it. Start
 * matches the current level number against the FoodID of the DragButton on the same object. The
 * first time a matching pair is seen, it stores a PlayerPrefs flag and starts a coroutine. After
 * 5.5 seconds, the coroutine scales the target up to 1.2 and back over 0.3 s each, then attaches a
 * starUpgrade effect as a child. For level 3, two hotdog objects held by FoodManage are animated
 * instead of this object.
 */
using UnityEngine;
using System.Collections;

public class AnimationNewMaterial: MonoBehaviour
{
	void Start ()
	{
		
		// Every case reads FoodID from this DragButton, so Start needs that component on the same
		// GameObject.
		DragButton dragButon = this.gameObject.GetComponent<DragButton> ();
		switch (GameSetting.Num_Levels) {
		case 3:
			if (dragButon.FoodID == DragButton.Function.Sausage) {
				if (!PlayerPrefs.HasKey ("OpenHotdog")) {
					// The flag is written before the coroutine starts, so the highlight is not
					// replayed while the key stays in PlayerPrefs, even if the wait is cut short.
					// A level with no case, or a level whose food does not match, does nothing.
					PlayerPrefs.SetInt ("OpenHotdog", 1);
					StartCoroutine (AnimationOpenHotdog ());
				}
			}
			break;
		case 6:
			if (dragButon.FoodID == DragButton.Function.TuongCa) {
				if (!PlayerPrefs.HasKey ("OpenTuongCa")) {
					PlayerPrefs.SetInt ("OpenTuongCa", 1);
					StartCoroutine (AnimationStart ());	
				}
			}
			break;
		case 7:
			if (dragButon.FoodID == DragButton.Function.Tomato) {
				if (!PlayerPrefs.HasKey ("OpenTomato")) {
					PlayerPrefs.SetInt ("OpenTomato", 1);
					StartCoroutine (AnimationStart ());	
				}
			}
			break;
		case 8:
			if (dragButon.FoodID == DragButton.Function.Potato) {
				if (!PlayerPrefs.HasKey ("OpenPotato")) {
					PlayerPrefs.SetInt ("OpenPotato", 1);
					StartCoroutine (AnimationStart ());	
				}
			}
			break;
		case 9:
			if (dragButon.FoodID == DragButton.Function.Lectuce) {
				if (!PlayerPrefs.HasKey ("OpenLectuce")) {
					PlayerPrefs.SetInt ("OpenLectuce", 1);
					StartCoroutine (AnimationStart ());	
				}
			}
			break;
		case 13:
			if (dragButon.FoodID == DragButton.Function.Chesse) {
				if (!PlayerPrefs.HasKey ("OpenChesse")) {
					PlayerPrefs.SetInt ("OpenChesse", 1);
					StartCoroutine (AnimationStart ());	
				}
			}
			break;
		default:
			break;
		}

	
	}
	IEnumerator AnimationStart()
	{
		yield return new WaitForSeconds (5.5f);
		// The grow step runs on estimated time with an easeInBack curve. The effect is loaded from
		// Resources only after the shrink back to Vector3.one completes.
		LeanTween.scale(this.gameObject,new Vector3(1.2f,1.2f,1),0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete (()=>{
			LeanTween.scale(this.gameObject,Vector3.one ,0.3f).setOnComplete(()=>{
				// The spawn position given to Instantiate is overwritten right after, when the
				// effect is set to the local origin under its new parent at unit scale.
				GameObject effect = Instantiate (Resources.Load ("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
				effect.transform.parent = this.transform;
				effect.transform.localScale = Vector3.one;
				effect.transform.localPosition = Vector3.zero;
				effect.SetActive(true);
			});
		});
	}
	IEnumerator AnimationOpenHotdog()
	{
		yield return new WaitForSeconds (5.5f);
		LeanTween.scale(FoodManage.instance._hotdog1,new Vector3(1.2f,1.2f,1),0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete (()=>{
			LeanTween.scale(FoodManage.instance._hotdog1,Vector3.one ,0.3f).setOnComplete(()=>{
				GameObject effect = Instantiate (Resources.Load ("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
				effect.transform.parent = FoodManage.instance._hotdog1.transform;
				effect.transform.localScale = Vector3.one;
				effect.transform.localPosition = Vector3.zero;
				effect.SetActive(true);
			});
		});
		// Both hotdog tweens start in the same frame, so the two objects pulse together and each
		// gets its own effect.
		LeanTween.scale(FoodManage.instance.hotdog2,new Vector3(1.2f,1.2f,1),0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete (()=>{
			LeanTween.scale(FoodManage.instance.hotdog2,Vector3.one ,0.3f).setOnComplete(()=>{
				GameObject effect = Instantiate (Resources.Load ("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
				effect.transform.parent = FoodManage.instance.hotdog2.transform;
				effect.transform.localScale = Vector3.one;
				effect.transform.localPosition = Vector3.zero;
				effect.SetActive(true);
			});
		});
	}

}
