using UnityEngine;

/// <summary>
/// The coins a customer left on its counter.
/// </summary>
public class CoinsEffect : MonoBehaviour {

	public void ClickCoin (Vector3 pos) {
	}

	public void DestroyCoins () {
	}
}
