/*
 * On every enable, shows the saved rating text, the stand variant when showRateStand is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatingManager : MonoBehaviour {

	public static bool showRateStand;
	public Text textContent;

	void OnEnable () {
		textContent.text = PlayerPrefs.GetString (showRateStand ? GameConstan.rateTextStand : GameConstan.rateText);
	}
}
