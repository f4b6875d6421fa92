/*
 * Destroys its GameObject time seconds after Start, first setting any attached AudioSource to the
 * sound-effect volume.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {
	public float time;

	private AudioSource audio;
	// Use this for initialization
	void Start () {
        audio = this.gameObject.GetComponent<AudioSource>();
        if (audio)
        {
            audio.volume = SettingSoundMusic.volumSound;
        }
		Invoke("destroy",time);
	}
	
	private void destroy(){
		Destroy(gameObject);
	}
}
