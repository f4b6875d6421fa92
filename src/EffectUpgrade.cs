using UnityEngine;

/// <summary>
/// Short-lived star effect.
/// </summary>
public class EffectUpgrade : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Destroys itself after 1.2 seconds, so spawners never clean it up.
		Destroy (gameObject,1.2f);
	}
}
