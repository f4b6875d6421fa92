using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A finished dish or drink; idFood is what is on it (0: nothing) and DishID the dish or glass it is. Dragged onto a
/// customer who ordered it, it is served; onto the recycle bin, thrown away; anywhere else it goes back.
/// </summary>
public class DragOderFood : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public int idFood;
	public int DishID;
	Vector3 start;

	public void OnBeginDrag (PointerEventData eventData) {
		start = transform.position;
	}

	public void OnDrag (PointerEventData eventData) {
		transform.position = eventData.position;
	}

	public void OnEndDrag (PointerEventData eventData) {
		transform.position = start;
		if (idFood == 0 || eventData.pointerEnter == null)
			return;
		if (eventData.pointerEnter == GameManage.instance.RecycleBin) {
			DragButton.Throw ();
			Empty ();
			DragButton.TutorialStep (12, 13);
			return;
		}
		for (Transform t = eventData.pointerEnter.transform; t != null; t = t.parent) {
			PlayerController customer = t.GetComponent<PlayerController> ();
			if (customer && customer.TakeFood (idFood)) {
				SoundManager.instance.Sound_Dish ();
				Empty ();
				Served ();
				return;
			}
		}
	}

	protected virtual void Served () {
	}

	// The dish's slot goes back to empty (main-line dishes, ids 1-4 in both restaurants, sit on ListDish_Bugger); a
	// glass fills again on its clock.
	void Empty () {
		GameManage manage = GameManage.instance;
		Transform glass = transform.FindChild ("Glass");
		int fries = Array.IndexOf (manage.Fried, gameObject);
		if (glass) {
			glass.gameObject.SetActive (false);
			DragButton.Cook (GameSetting.CokeUp == 1 ? manage.ClockCoke : (GameSetting.CokeUp == 2 ? manage.ClockCokeUp1 : manage.ClockCokeUp2)[DishID], GameSetting.TimeSoda);
		} else if (fries >= 0) {
			manage.List_Fried["Fried" + fries] = 0;
			gameObject.SetActive (false);
		} else if (idFood <= 4) {
			manage.SetState_ListDish_Bugger["Bugger" + DishID] = 0;
			manage.Bugger[DishID].gameObject.SetActive (false);
		} else {
			manage.SetState_ListDish_Hotdog["Hotdog" + DishID] = 0;
			manage.Hotdog[DishID].gameObject.SetActive (false);
		}
		idFood = 0;
	}
}
