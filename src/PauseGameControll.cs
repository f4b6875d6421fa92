/*
 * Pause popup. Enabling it scales it in while paused, pauses background music and shows the level.
 * ContinusGame resumes play, ResetGame reloads the level's data and gameplay scene, and
 * BackWorldMap goes to scene 1. ClickBackMap opens the lostHeart confirmation instead of leaving
 * directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseGameControll : MonoBehaviour
{

    public GameObject lostHeart;
    public Text titleLevel;

    void OnEnable()
    {
        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
        BackgroudMusic.Intance.PauseMusic();
        titleLevel.text = "Level " + GameSetting.Num_Levels;
    }

    void Start()
    {
        // Requests the pause-placement interstitial once, when the popup first starts.
        AdsController.instance.AdMobLoadInter(AdsController.AdLocation.Pause);
    }
    public void ContinusGame()
    {
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        Time.timeScale = 1f;

        BackgroudMusic.Intance.PlayMusic();

        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=> {
            gameObject.SetActive(false);
        });

        SoundManager.instance.SoundButtonClick();
        // After the click sound, unmutes the global AudioListener if it was at 0; the other
        // buttons do the same.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
    }


    public void ResetGame()
    {
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        Time.timeScale = 1f;

        LoadData.instance.LoadInfoGameplay(GameSetting.Num_Levels);
        LoadData.instance.LoadTimeCharacterRandom(GameSetting.Num_Levels);
        LoadData.instance.LoadFood(GameSetting.Num_Levels);

        // Levels below GameConstan.levelRestaurant2 use the first gameplay scene, and the rest use
        // the second.
        if (GameSetting.Num_Levels < GameConstan.levelRestaurant2)
        {
            SceneManager.LoadScene(GameConstan.id_scene_gameplay);
        }
        else
        {
            SceneManager.LoadScene (GameConstan.id_scene_gameplay_1);
        }

        SoundManager.instance.SoundButtonClick();
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
    }

    public void BackWorldMap()
    {
        Time.timeScale = 1;
        GameObject ratingPrefab = Instantiate(Resources.Load("Prefab/Rating")) as GameObject;
        ratingPrefab.transform.SetParent(gameObject.transform);
        ratingPrefab.transform.localPosition = Vector3.zero;
        ratingPrefab.transform.localScale = Vector3.one;
        ratingPrefab.SetActive(true);
        // Unlike LostHeart.BackMap, no heart is spent and the map loads at once by build index 1.
        if (!PlayerPrefs.HasKey("Levels"))
        {
            PlayerPrefs.SetInt("Levels", 1);
            GameSetting.Num_Levels = 1;
            SceneManager.LoadScene(1);
        }
        else
        {
            GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
            SceneManager.LoadScene(1);
        }
        SoundManager.instance.SoundButtonClick();
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
    }
    public void ClickBackMap()
    {
        gameObject.SetActive(false);
        // Reset to scale 0 so the OnEnable scale-in plays from nothing next time; lostHeart runs
        // its own scale-in.
        transform.localScale = Vector3.zero;
        lostHeart.SetActive(true);
        SoundManager.instance.SoundButtonClick();
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
