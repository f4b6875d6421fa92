/*
 * Exposes the most recently awakened FoodManage through instance, holding two hotdog objects.
 */
using UnityEngine;

public class FoodManage : MonoBehaviour {

	public static FoodManage instance;
	public GameObject _hotdog1;
	public GameObject hotdog2;

	void Awake () {
		instance = this;
	}
}
