/*
 * Drives the map screen. On each enable it sets the game state to playing, shows the mission
 * number, registers the instance and un-mutes a silenced listener. Start plays the menu music at
 * the stored music volume, adds the tutorial overlay when needed, and enables the two restaurant
 * upgrade buttons according to PlayerPrefs keys. The upgrade handlers call loadingDay. That method
 * starts a delayed async scene load and, in the same frame, lays a loading animation over the
 * screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MapController : MonoBehaviour
{
    public static MapController instance;
    public Button _upgrade1;
    public Button upgrade2;
    public Text textMission;
    public AudioSource audioMap, audioWave;

    public GameObject levelScreen;

    public GameObject btnUpgrade, textUpgrade;
    // Use this for initialization
    void OnEnable()
    {
        // Entering the map always resets the game state to playing, whatever state the previous
        // scene left.
        GameSetting._gameState = GameSetting.GameState.isPlaying;

        textMission.text = "" + GameConstan.getNumberMission();

        instance = this;
        // Only a volume of exactly 0 is restored to full; any other level is left untouched.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
    }
    void Start()
    {
        audioMap.clip = Resources.Load<AudioClip>("Music/menu_music");
        audioMap.Play();
        // volumMusic is static, so the level set on the music slider in any scene carries over,
        // and both map sources use it.
        audioMap.volume = SettingSoundMusic.volumMusic;
        audioWave.volume = SettingSoundMusic.volumMusic;
        if (TutorialController.HasTutorial("TutorialSubHeart") || TutorialController.HasTutorial("TutorialBoost3"))
        {
            // The spawn position is overwritten by the reset to local zero below, so the overlay
            // ends up centred on this map at unit scale.
            GameObject tutorialMap = Instantiate(Resources.Load("Prefab/Tutorial/TutorialMap"), Vector3.one, Quaternion.identity) as GameObject;
            tutorialMap.transform.parent = transform;
            tutorialMap.transform.localScale = Vector3.one;
            tutorialMap.transform.localPosition = Vector3.zero;
            tutorialMap.SetActive(true);
        }
        // Only the key's presence matters. The child at index 4 depends on the button's hierarchy
        // order, so reordering its children changes which object is shown.
        if (PlayerPrefs.HasKey("TutorialUpgrade"))
        {
            _upgrade1.enabled = true;
            _upgrade1.gameObject.transform.GetChild(4).gameObject.SetActive(true);
        }
        if (PlayerPrefs.HasKey("TutorialRes2Day1"))
        {
            upgrade2.enabled = true;
            upgrade2.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showTryOutNewGame()
    {
        SoundManager.instance.SoundButtonClick();
        // The interstitial is shown only when one is ready for the Loading location; otherwise the
        // click only plays the sound.
        if (AdsController.instance.HasAdMobInterstial(AdsController.AdLocation.Loading))
        {
            AdsController.instance.ShowAdMobInter(AdsController.AdLocation.Loading);
        }
    }
    public void callComingSoon()
    {
        SoundManager.instance.SoundButtonClick();
        // An object named "Canvas" must exist in the scene, because the popup is parented to it by
        // that name.
        GameObject comingSoon = Instantiate(Resources.Load("Prefab/CommingSoon")) as GameObject;
        GameObject canvas = GameObject.Find("Canvas");
        comingSoon.transform.parent = canvas.transform;
        comingSoon.transform.localScale = Vector3.one;
        comingSoon.transform.localPosition = Vector3.zero;
        comingSoon.SetActive(true);
    }
    public void UpgradeSceneRest1()
    {
        // Without the key, the click does nothing but play the sound.
        if (PlayerPrefs.HasKey("TutorialUpgrade"))
        {
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_upgrade);
        }
        SoundManager.instance.SoundButtonClick();
    }
    public void UpgradeSceneRest2()
    {
        if (PlayerPrefs.HasKey("TutorialRes2Day1"))
        {
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_upgrade_1);
        }
        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// The wait is in whole seconds. After it the scene loads asynchronously, and the loop yields
    /// one frame at a time until the load completes.
    /// </summary>
    private IEnumerator LoadNewScene(int time, int idScene)
    {

        yield return new WaitForSeconds(time);

        AsyncOperation async = Application.LoadLevelAsync(idScene);

        while (!async.isDone)
        {
            yield return null;
        }

    }
    /// <summary>
    /// The parameter hides the component's own transform, so the overlay is parented to whatever is
    /// passed in; the upgrade handlers pass the root. The loading prefab must have a child named
    /// "Animlogo" carrying LoadingAnimation.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {

        StartCoroutine(LoadNewScene(timeAnimation, nextScene));
        GameObject loadingPrefab = Instantiate(Resources.Load("Loading") as GameObject);
        loadingPrefab.transform.SetParent(transform);
        loadingPrefab.transform.localPosition = new Vector3(0, 0, 0);
        loadingPrefab.transform.localScale = new Vector3(1, 1, 1);
        LoadingAnimation loadingAnimation = loadingPrefab.transform.FindChild("Animlogo").GetComponent<LoadingAnimation>();
        loadingAnimation.Animation();
    }
}
