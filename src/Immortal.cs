using UnityEngine;

public class Immortal : MonoBehaviour {

	public static Immortal instance;

	void Awake () {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	// Silences the sounds still playing in the scene before the win sound starts.
	public void MuteSound () {
		foreach (AudioSource source in FindObjectsOfType<AudioSource> ()) {
			source.Pause ();
		}
	}
}
