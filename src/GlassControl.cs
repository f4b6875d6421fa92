/*
 * Loads the glass sprite for the current soda upgrade level when enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlassControl : MonoBehaviour {

	[SerializeField] private Image imageGlass = null;

	void OnEnable() {
		imageGlass.sprite = Resources.Load<Sprite> ("Upgrade/Up" + GameSetting.SodaUp + "/glass0");
	}
}
