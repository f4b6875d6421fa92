/*
 * Serves either the sound slider or the music slider; Start tells them apart by the parent's name.
 * The volumes are static, so every scene reads the latest values. Sound is stored scaled by 0.8,
 * so a full slider stores 0.8, while music is stored as the raw slider value.
 */
using UnityEngine;
using Assets.SimpleAndroidNotifications;
using UnityEngine.UI;

public class SettingSoundMusic : MonoBehaviour
{
    public const float indexVolumSound = 0.8f;
    public static float volumSound = indexVolumSound;
    public static float volumSoundMax;
    public static float volumMusic = 1;
    public Slider sliderSound;
    public Image fillSlier;
    // Use this for initialization
    void Start()
    {
        if (transform.parent.name == "SliderSound")
        {
            // Dividing by 0.8 maps the stored sound level back to slider range, so a stored 0.4
            // fills half the bar.
            fillSlier.fillAmount = volumSound / indexVolumSound;
        }
        else
        {
            fillSlier.fillAmount = volumMusic;
        }
    }

    public void SliderSound()
    {
        fillSlier.fillAmount = sliderSound.value;
        volumSoundMax = sliderSound.value;
        // A slider value of 0.5 stores 0.5 in volumSoundMax and 0.4 in volumSound, which every
        // clip in BackgroudMusic then receives.
        volumSound = sliderSound.value * indexVolumSound;
		if (BackgroudMusic.Intance) {
			for (int i = 0; i < BackgroudMusic.Intance.audios.Length; i++) {
				BackgroudMusic.Intance.audios [i].volume = volumSound;
			}
		}
    }

    public void SliderMusic()
    {
        fillSlier.fillAmount = sliderSound.value;
        volumMusic = sliderSound.value;
        if (MapController.instance)
        {
            MapController.instance.audioMap.volume = sliderSound.value;
            MapController.instance.audioWave.volume = sliderSound.value;
        }
		if(BackgroudMusic.Intance){
			BackgroudMusic.Intance.audioSouce.volume = sliderSound.value; 
		}
    }
}
