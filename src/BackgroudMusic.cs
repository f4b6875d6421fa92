/*
 * Picks a background clip by level, starts or pauses it from the saved enableSound flag, and lets
 * buttons toggle that flag or pause and resume the track. Start also publishes the instance
 * through Intance.
 */
using UnityEngine;

public class BackgroudMusic : MonoBehaviour {
	public static bool isEnableSound;
	public AudioSource audioSouce;

	public static BackgroudMusic Intance{
		get{ return _intance;}
	}
	static BackgroudMusic _intance;
	
	public AudioSource[] audios;
	// Use this for initialization
	void Start () {
		_intance = this;
		// Levels below GameConstan.levelRestaurant2 get the burger track; that level and above get
		// the Mexican one.
		if (GameSetting.Num_Levels < GameConstan.levelRestaurant2) {
			audioSouce.clip = Resources.Load<AudioClip>("ResSoundBurger/gameplay_music_1");  
		}else{
			audioSouce.clip = Resources.Load<AudioClip>("ResSoundMexican/mexican_gameplay_music");  
		}
		isEnableSound = PlayerPrefsX.GetBool("enableSound",true);
		if(isEnableSound == true){
			audioSouce.Play();
		}else{
			audioSouce.Pause();
		}
		
		audioSouce.volume = SettingSoundMusic.volumMusic;
	}
	
	public void ClickSound(){
		// The flag is flipped and saved together, so the next Start reads the same choice back; it
		// defaults to true when never saved.
		isEnableSound = !isEnableSound;
		PlayerPrefsX.SetBool("enableSound",isEnableSound);
		if(isEnableSound){
			audioSouce.Play();
		}else{
			audioSouce.Pause();
		}
	}
	
	public void PauseMusic(){
		audioSouce.Pause();
	}
	public void PlayMusic(){
		audioSouce.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
