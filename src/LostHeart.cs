/*
 * Give-up confirmation popup that scales in even while the game is paused. BackMap spends a heart
 * and loads the map behind a loading animation, and ClosedPopUp resumes play. BuyHeart trades 5
 * gems for a heart refill and a replay, or opens the gem shop when gems are short.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LostHeart : MonoBehaviour
{
    public GameObject popUpGem;

    void OnEnable()
    {
        // setUseEstimatedTime lets the scale-in run while Time.timeScale is 0.
        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
    }

    public void BackMap()
    {
        // Restored first because LoadNewScene waits with WaitForSeconds, which uses scaled time
        // and would not finish at a time scale of 0.
        Time.timeScale = 1;
        TimerHeart.Sub_1Heart();
        HeartAnimationControl.isHeartAnimation = true;
        GameObject loadPrefab = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        loadPrefab.transform.SetParent(gameObject.transform);
        loadPrefab.transform.localPosition = Vector3.zero;
        loadPrefab.transform.localScale = Vector3.one;
        loadPrefab.SetActive(true);
       
        // A missing saved level falls back to 1 and is saved. Either way, Num_Levels is reset to
        // the saved level before leaving.
        if (!PlayerPrefs.HasKey("Levels"))
        {
            PlayerPrefs.SetInt("Levels", 1);
            GameSetting.Num_Levels = 1;
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_map);
        }
        else
        {
            GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_map);
        }
        SoundManager.instance.SoundButtonClick();
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
    }

    public void ClosedPopUp()
    {
        Time.timeScale = 1f;

        GameSetting._gameState = GameSetting.GameState.isPlaying;
        BackgroudMusic.Intance.PlayMusic();
        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });

        SoundManager.instance.SoundButtonClosed();
    }

    public void BuyHeart()
    {
        if (GameConstan.GetGem() >= 5)
        {
            GameConstan.AddGem(-5);
            // Refill size: 3 hearts when the BoostShopHeart key exists, otherwise 5.
            if (PlayerPrefs.HasKey("BoostShopHeart"))
            {
                PlayerPrefs.SetInt("PlayerHeart", 3);
            }
            else
            {
                PlayerPrefs.SetInt("PlayerHeart", 5);
            }
            GameLost.intance.Replay();
        }
        else
        {
            gemPopupShow();
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Waits time seconds of scaled time for the loading animation, then loads idScene
    /// asynchronously and yields each frame until the load is done.
    /// </summary>
    IEnumerator LoadNewScene(int time, int idScene)
    {
        yield return new WaitForSeconds(time);

        AsyncOperation async = Application.LoadLevelAsync(idScene);
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Starts the delayed scene load first, then puts the Loading prefab under transform and plays
    /// its Animlogo child's animation.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {

        StartCoroutine(LoadNewScene(timeAnimation, nextScene));

        GameObject aniLoading = Instantiate(Resources.Load("Loading")) as GameObject;
        aniLoading.transform.SetParent(transform);
        aniLoading.transform.localPosition = Vector3.zero;
        aniLoading.transform.localScale = Vector3.one;
        aniLoading.transform.FindChild("Animlogo").GetComponent<LoadingAnimation>().Animation();
    }

    public void gemPopupShow()
    {
        GameObject popupPrefab = Instantiate(Resources.Load("Prefab/GemScreen")) as GameObject;
        // Parents to whichever object named Canvas Find returns, then resets local position and
        // scale.
        popupPrefab.transform.parent = GameObject.Find("Canvas").transform;
        popupPrefab.transform.localPosition = Vector3.zero;
        popupPrefab.transform.localScale = Vector3.one;
    }
}
