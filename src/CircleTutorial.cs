/*
 * When enabled, plays a sound, fills a radial circle image over about half a second, and shows the
 * assigned hand object 0.5 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleTutorial : MonoBehaviour {

	private float countTime;
	private Image ImageCircle;
	[SerializeField]
	private GameObject hand;

	void OnEnable()
	{
		ImageCircle = this.gameObject.GetComponent<Image> ();
		countTime = 0;
		SoundManager.instance.Sound_CircleTutorial ();
		if (hand) {
			this.Invoke ("ShowHandAnimation", 0.5f);
		}
	}
	// Update is called once per frame
	void Update () {
		if (countTime <= 0.5f) {
			countTime += Time.deltaTime;
			// The fill is twice the elapsed time, so 0.25 s gives 0.5. The check comes before the
			// add, so the last frame can push countTime slightly past 0.5.
			this.ImageCircle.fillAmount = 2 * countTime;
		} 
	}
	// animation for tutorial hand
	void ShowHandAnimation(){
		hand.SetActive (true);
	}
}
