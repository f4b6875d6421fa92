using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The coins customers left on a counter; a tap collects them into the level's coins.
/// </summary>
public class CoinsEffect : MonoBehaviour, IPointerDownHandler {

	public Text txtCoins;
	int coins;

	public void AddCoins (int number) {
		coins += number;
		txtCoins.text = "+" + coins;
		gameObject.SetActive (true);
	}

	public void OnPointerDown (PointerEventData eventData) {
		ClickCoin (eventData.position);
	}

	public void ClickCoin (Vector3 pos) {
		GameSetting.Current_Coins += coins;
		TopBar.instance.updateProgressCoin ();
		PlayerController.Mission (GameConstan.Mission_No4, coins);
		DestroyCoins ();
		DragButton.TutorialStep (8, 9);
	}

	public void DestroyCoins () {
		coins = 0;
		gameObject.SetActive (false);
	}
}
