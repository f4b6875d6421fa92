/*
 * Every enable registers this as intance and writes the current gem count from GameConstan.GetGem
 * into txtGem.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeedBuyCus : MonoBehaviour {

	public static NeedBuyCus intance;
	public Text txtGem;

	void OnEnable () {
		intance = this;
		updateTextCoinGem ();
	}

	public void updateTextCoinGem () {
		txtGem.text = GameConstan.GetGem ().ToString ();
	}
}
