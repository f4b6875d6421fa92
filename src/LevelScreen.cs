/*
 * Drives the level-detail popup on the map screen. Each time it is enabled it registers itself as
 * the shared instance, shows the current level number and slides in. It then reveals earned stars
 * one by one and copies pan and dish counts from PlayerPrefsX into GameSetting, choosing a key set
 * by whether the level is below the second-restaurant threshold. It also either starts the upgrade
 * tutorial or checks whether any upgrade is still open. Play and UpgradeScene both go through
 * loadingDay, which spawns the Loading overlay and loads a scene after a delay. Closed shrinks the
 * panel and parks it off-screen, so the next enable can animate it in again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using Facebook.Unity;

public class LevelScreen : MonoBehaviour {

	[SerializeField]private Text txtLevel;
	[SerializeField]private GameObject loading;
	public Image blue;

	[SerializeField]private GameObject[] wave ;
	[SerializeField]private int scene = 2;

	public GameObject buttonUpgrade;
	public GameObject lockUpgrade;

	private bool loadScene;
	/// <summary>
	/// Stars to reveal on the next enable. Only 1, 2 or 3 start star coroutines; any other value
	/// leaves all three stars empty.
	/// </summary>
	public static int numberStar;
	public GameObject[] star;

	public GameObject _FBFunctions;
	public GameObject btnFacebook;

	public AudioSource audio;

	[SerializeField]private GameObject textItTimeUpgrade;

	/// <summary>
	/// Cancelling first stops a slide-in still running from OnEnable from competing with the
	/// shrink. setUseEstimatedTime makes the tween run on real time, so it still finishes when
	/// Time.timeScale is zero. On completion the panel is reset to x = -1024 at unit scale before
	/// it is deactivated, so it is hidden but sized correctly for the next OnEnable.
	/// </summary>
	public void Closed()
    {
	    LeanTween.cancel(gameObject);
	    _FBFunctions.SetActive(false);
	    blue.enabled = false;
        LeanTween.scale(this.gameObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            this.transform.localPosition = new Vector3(-1024f, 0, 0);
            this.transform.localScale = Vector3.one;
            this.gameObject.SetActive(false);
        });
		SoundManager.instance.SoundButtonClosed();
    }

	public void LoginFBFunctions()
    {  
		SoundManager.instance.SoundButtonClick();
		_FBFunctions.SetActive(true);
    }

	public static LevelScreen instance = null;
	void OnEnable()
    {
		// Reassigned on every enable, so the shared instance is the most recently shown panel.
		instance = this;
		txtLevel.text = "LEVEL " +GameSetting.Num_Levels;
		audio.volume = SettingSoundMusic.volumSound;
	    blue.enabled = true;
	    // The upgrade button is visible once the upgrade tutorial has been done, or on the
	    // tutorial level itself. lockUpgrade is hidden in both branches.
	    if (PlayerPrefs.HasKey("TutorialUpgrade") || GameSetting.Num_Levels == GameConstan.levelTutorialUpgrade)
	    {
	        lockUpgrade.SetActive(false);
            buttonUpgrade.SetActive(true);
	    }
	    else
	    {
	        lockUpgrade.SetActive(false);
            buttonUpgrade.SetActive(false);
	    }
        // Three chained moves overshoot to 100, swing back to -40 and settle at 0, taking 0.3 +
        // 0.25 + 0.2 = 0.75 s. The Facebook panel is switched on only when the third move starts.
        LeanTween.moveLocalX(gameObject, 100, 0.3f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
	    {
	        LeanTween.moveLocalX(gameObject, -40, 0.25f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
	        {
	            LeanTween.moveLocalX(gameObject, 0, 0.2f).setEase(LeanTweenType.easeInOutSine);
	            _FBFunctions.SetActive(true);
	        });
	    });
        // The panel is reused, so all three stars are reset to the empty sprite before the
        // coroutines fill them in. Example: with numberStar = 2, star[0] fills at 0.5 s, star[1]
        // at 0.85 s, and star[2] stays empty.
        star[0].GetComponent<Image>().sprite = Resources.Load<Sprite>("Star/star0");
        star[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("Star/star0");
        star[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("Star/star0");
        if (numberStar == 1)
        {
            StartCoroutine(star1());  
            
        } else if (numberStar == 2)
        {
            StartCoroutine(star1());
            StartCoroutine(star2());
            
        }else if (numberStar == 3)
        {
            StartCoroutine(star1());
            StartCoroutine(star2());
            StartCoroutine(star3());
        }

        // Levels below levelRestaurant2 read the plain keys, and later levels read the "Up" keys.
        // A missing key yields 1.
        if (GameSetting.Num_Levels < GameConstan.levelRestaurant2)
        {
            GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1", 1);
            GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1", 1);

            GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("Pan2", 1);
            GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("Disk2", 1);
        }
        else
        {
            GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1Up", 1);
            GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1Up", 1);

            GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("Pan2Up", 1);
            GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("Disk2Up", 1);
        }

	    // The tutorial runs only when it has never been completed and this is the tutorial level.
	    // isTutorial = true makes Play return early, so the player can't leave through Play during
	    // the tutorial.
	    if (!PlayerPrefs.HasKey("TutorialUpgrade") && GameSetting.Num_Levels == GameConstan.levelTutorialUpgrade)
	    {
            TutorialUpgrade.isTutorial = true;
            StartCoroutine(CircleTutorialUpgrade());
	    }
	    else
	    {
	        TutorialUpgrade.isTutorial = false;
            ActiveItemUpgrade();
        }

    }


	/// <summary>
	/// Runs once per instance, unlike OnEnable. The map tutorial is scheduled only while the
	/// TutorialMap1 key is missing, and Play writes that key.
	/// </summary>
	void Start()
    {
        if (!PlayerPrefs.HasKey("TutorialMap1"))
        {
            StartCoroutine(CircleAnimation());
        }
	}

    private IEnumerator CircleAnimation()
    {
        // The 0.8 s wait is longer than the 0.75 s slide-in chain in OnEnable, so the tutorial
        // step starts after the panel has settled.
        yield return new WaitForSeconds(0.8f);
        
        TutorialMap.instance.SetStep(3);

    }

    private IEnumerator CircleTutorialUpgrade()
    {
        yield return new WaitForSeconds(0.8f);

        TutorialMap.instance.SetStep(4);

    }

    public void afterLoading()
    {
        // Loads the map scene synchronously, with no loading overlay, unlike loadingDay.
        SceneManager.LoadScene(GameConstan.id_scene_map);
        SoundManager.instance.SoundButtonClick();
    }
		
	
	/// <summary>
	/// The coroutine is started before the overlay is built. The scene load then begins after
	/// timeAnimation seconds. The Loading prefab must have a child named "Animlogo" carrying a
	/// LoadingAnimation. Callers pass transform.root, so the overlay is centred on the root canvas
	/// at unit scale.
	/// </summary>
	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{	
		StartCoroutine(this.LoadNewScene(timeAnimation,nextScene));
		GameObject obj = Instantiate (Resources.Load("Loading")) as GameObject;
        obj.transform.SetParent(transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        LoadingAnimation load = obj.transform.FindChild("Animlogo").GetComponent<LoadingAnimation>();
        load.Animation();
	}

	/// <summary>
	/// Waits a whole number of seconds, then yields once per frame until the asynchronous load
	/// reports done.
	/// </summary>
	private IEnumerator LoadNewScene(int time, int idScene)
	{
		
		yield return new WaitForSeconds(time);
		AsyncOperation async = Application.LoadLevelAsync(idScene);
		while (!async.isDone) {
			
			yield return null;
		}
	}

	public void Play()
	{

		// The button sound plays even when the tutorial blocks the action.
		SoundManager.instance.Sound_ButtonPlay();
		if (TutorialUpgrade.isTutorial == true)
		{
			return;
		}
	    if (!PlayerPrefs.HasKey("TutorialMap1"))
	    {
            PlayerPrefs.SetInt("TutorialMap1",1);
	    }

        _FBFunctions.SetActive(false);

        // Same restaurant threshold as in OnEnable: levels below levelRestaurant2 go to the first
        // gameplay scene, later levels to the second.
        if (GameSetting.Num_Levels < GameConstan.levelRestaurant2)
        {
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_gameplay);
        }
        else
        {
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_gameplay_1);
        }
		// The wave array must hold at least three slots. Slots that are empty or destroyed are
		// skipped by Unity's null check.
		if (wave [0])
			wave [0].SetActive (false);
		if (wave [1])
			wave [1].SetActive (false);
		if (wave [2])
			wave [2].SetActive (false);
	}
    
    /// <summary>
    /// Unlike Play, this has no tutorial gate, so it can be used while isTutorial is set.
    /// </summary>
    public void UpgradeScene()
    {
        _FBFunctions.SetActive(false);
        if (GameSetting.Num_Levels < GameConstan.levelRestaurant2)
        {
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_upgrade);
        }
        else
        {
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_upgrade_1);
        }

		SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// All three star coroutines are started in the same frame. Their waits of 0.5, 0.85 and 1.2 s
    /// therefore stagger the reveals 0.35 s apart. Each star pops to 1.5 over 0.2 s and returns to
    /// 1 over 0.15 s; z stays 1.
    /// </summary>
    IEnumerator star1 () {
        yield return new WaitForSeconds(0.5f);
        star[0].GetComponent<Image>().sprite = Resources.Load<Sprite>("Star/star");
       LeanTween.scale(star[0], new Vector3(1.5f, 1.5f,1), 0.2f).setOnComplete(() =>
        {
            LeanTween.scale(star[0], Vector3.one, 0.15f);
        });
    }

    IEnumerator star2()
    {
        yield return new WaitForSeconds(0.85f);
        star[1].GetComponent<Image>().sprite = Resources.Load<Sprite>("Star/star");
        LeanTween.scale(star[1], new Vector3(1.5f, 1.5f, 1), 0.2f).setOnComplete(() =>
        {
            LeanTween.scale(star[1], Vector3.one, 0.15f);
        });
    }

    IEnumerator star3()
    {
        yield return new WaitForSeconds(1.20f);
        star[2].GetComponent<Image>().sprite = Resources.Load<Sprite>("Star/star");
        LeanTween.scale(star[2], new Vector3(1.5f, 1.5f, 1), 0.2f).setOnComplete(() =>
        {
            LeanTween.scale(star[2], Vector3.one, 0.15f);
        });
    }

	/// <summary>
	/// The Facebook button is shown only while FB reports no logged-in user.
	/// </summary>
	void updateGraphicsButtonFacebook()
	{
		if (FB.IsLoggedIn) {
			btnFacebook.gameObject.SetActive (false);
		} else {
			btnFacebook.gameObject.SetActive (true);
		}
	}

    /// <summary>
    /// Scans the upgrade keys of the current restaurant in order. The first key below MaxUpgrade
    /// turns on the map's upgrade hint and sets activeUpgrade. PlayerPrefs.GetInt returns 0 for a
    /// missing key, so an item never upgraded counts as upgradable.
    /// </summary>
    void ActiveItemUpgrade()
    {
        if (GameSetting.Num_Levels < GameConstan.levelRestaurant2)
        {

            var listItemUpgrade1 = new string[]
            {
                "Pan1", "Disk1", "Pan2", "Disk2",
                "BurgerUp", "HotdogUp", "MeatUp", "SausageUp",
                "TomatoUp", "ChetkupUp", "CokeUp", "SodaUp", "CheeseUp",
                "LettuceUp", "MachineUp", "FriedUp"
            };

            for (int i = 0; i < listItemUpgrade1.Length; i++)
            {
                if (PlayerPrefs.GetInt(listItemUpgrade1[i]) < GameConstan.MaxUpgrade)
                {
                    MapController.instance.textUpgrade.SetActive(true);
                    GameConstan.activeUpgrade = true;
                    break;
                }
                // The flag is set once the last item is reached, so every item is at 3 or above.
                if (i == listItemUpgrade1.Length - 1) PlayerPrefs.SetInt("UpgradeAllRestaurant1", 1);
                continue;
            }
        }
        else
        {
            // The second restaurant's key list; its all-upgraded flag is written under a separate
            // key.
            var listItemUpgrade2 = new string[]
            {
                "Pan1Up", "Disk1Up", "Pan2Up", "Disk2Up",
                "BurritoUp", "TacoUp", "Meat2Up", "Cheese2Up",
                "GuacaoleUp", "ChilliUp", "Soda2Up", "YorgurtUp", "SaladUp",
                "MachineNachoUp", "NachoUp"
            };

            for (int i = 0; i < listItemUpgrade2.Length; i++)
            {
                if (PlayerPrefs.GetInt(listItemUpgrade2[i]) < GameConstan.MaxUpgrade)
                {
                    MapController.instance.textUpgrade.SetActive(true);
                    GameConstan.activeUpgrade = true;
                    break;
                }
                if (i == listItemUpgrade2.Length - 1) PlayerPrefs.SetInt("UpgradeAllRestaurant2", 1);
                continue;
            }
        }

      

        // This method only ever turns the hint on. activeUpgrade is therefore cleared only when
        // the hint object is already inactive, for example because no key was below MaxUpgrade.
        if (MapController.instance.textUpgrade.active == false)
        {
            GameConstan.activeUpgrade = false;
        }

    }
}
