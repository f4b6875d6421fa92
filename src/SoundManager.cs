/*
 * Plays sound effects loaded from Resources at the sound-effects volume; Awake stores the latest
 * instance for other scripts, and each named method plays its clip through PlaySound on this
 * object.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Uses one AudioSource per object, added on first use, so a new clip cuts off any clip still
	/// playing there; the clip is loaded from Resources on every call.
	/// </summary>
	public static void PlaySound (GameObject obj, string clipPath) {
		AudioSource source = obj.GetComponent<AudioSource> ();
		if (source == null) {
			source = obj.AddComponent<AudioSource> ();
		}
		source.clip = Resources.Load<AudioClip> (clipPath);
		source.loop = false;
		source.volume = SettingSoundMusic.volumSound;
		source.Play ();
	}

	public void SoundButtonClick () {
		PlaySound (gameObject, "Sound/SoundButtonClick");
	}

	public void SoundButtonClosed () {
		PlaySound (gameObject, "Sound/SoundButtonClosed");
	}

	public void Sound_ButtonPlay () {
		PlaySound (gameObject, "Sound/Sound_ButtonPlay");
	}

	public void Sound_TapFood () {
		PlaySound (gameObject, "Sound/Sound_TapFood");
	}

	public void Sound_Dish () {
		PlaySound (gameObject, "Sound/Sound_Dish");
	}

	public void Sound_Cheese () {
		PlaySound (gameObject, "Sound/Sound_Cheese");
	}

	public void Sound_Meat () {
		PlaySound (gameObject, "Sound/Sound_Meat");
	}

	public void Sound_Salad () {
		PlaySound (gameObject, "Sound/Sound_Salad");
	}

	public void SoundRecycleBin () {
		PlaySound (gameObject, "Sound/SoundRecycleBin");
	}

	public void Sound_BuyIAP () {
		PlaySound (gameObject, "Sound/Sound_BuyIAP");
	}

	public void Sound_CollectGem () {
		PlaySound (gameObject, "Sound/Sound_CollectGem");
	}

	public void Sound_CircleTutorial () {
		PlaySound (gameObject, "Sound/Sound_CircleTutorial");
	}
}
