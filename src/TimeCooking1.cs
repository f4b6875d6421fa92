using UnityEngine;

/// <summary>
/// A station's cooking clock, _timeNum seconds.
/// </summary>
public class TimeCooking1 : MonoBehaviour {

	public float _timeNum;
	public AudioSource audio;
	public AudioClip sound_burrito_cheese;
}
