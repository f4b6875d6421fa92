/*
 * Shows the level-goal card when a level starts and flies its goal icons to their slots. OnEnable
 * picks the icons and the target number from GameSetting.isFinish. Start slides the card in and
 * schedules startPOP, the goal sound and MovePopup. startPOP shakes each visible icon, and each
 * shake's completion calls an *Anim method that passes the icon to makeObjectPOP to fly a copy to
 * its des object. About five seconds in, MovePopup slides the card away and resumes any running
 * tutorial.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GoalPopup : MonoBehaviour, IPointerDownHandler {

    /// <summary>
    /// The three goal images. Whether each one is active when startPOP runs decides whether it
    /// shakes and flies.
    /// </summary>
    [SerializeField]
    Image imgFinish;
    [SerializeField]
    Image imgConis;
    [SerializeField]
    Image imgIcon;
    [SerializeField]
    Image imgPlus;

    /// <summary>
    /// Fly-to targets, paired by the *Anim methods: desFinish with imgFinish, desCoin with
    /// imgConis, desIcon with imgIcon.
    /// </summary>
    [SerializeField]
    GameObject desFinish;
    [SerializeField]
    GameObject desCoin;
    [SerializeField]
    GameObject desIcon;

    public Text levelText;
    public Text goldText;
    public Text finish;

    /// <summary>
    /// Local position that recenters imgFinish when the extra icon and plus sign are hidden.
    /// </summary>
    Vector3 center;
    /// <summary>
    /// Stagger counter for startPOP: the number of shakes queued so far in one call.
    /// </summary>
    float time = 0;
    void OnEnable()
    {
        // Because && binds tighter than ||, a pending TutorialDay1 hides the card at any level.
        // The other three keys hide it only on level 2, 31 or 32 respectively.
        if (TutorialController.HasTutorial("TutorialDay1") || TutorialController.HasTutorial("TutorialDay2") && GameSetting.Num_Levels == 2
            || TutorialRes2.HasTutorial("TutorialRes2Day1") && GameSetting.Num_Levels == 31
            || TutorialRes2.HasTutorial("TutorialRes2Day2") && GameSetting.Num_Levels == 32)
        {
            // This only deactivates the card; the rest of OnEnable still runs and fills it in.
            gameObject.SetActive(false);
        }

        center = new Vector3(-20, -42.1f, 0);
        // Types 1 to 4 hide the extra icon and plus and center imgFinish. Types 5 and 9 force the
        // icon on, and the rest only swap sprites, keeping the scene's visibility. Timed types
        // show TIME_LEVEL with the timer sprite, the others CUS_NUM. Any value outside 1 to 15
        // leaves the card untouched.
        switch (GameSetting.isFinish)
        {
            case 1:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                finish.text = "" + GameSetting.CUS_NUM;
                imgFinish.transform.localPosition = center;
                break;
            case 2:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                finish.text = "" + GameSetting.TIME_LEVEL;
                imgFinish.transform.localPosition = center;
                break;
            case 3:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                // Types 3, 4 and 12 to 15 reuse the coin image slot for another goal sprite.
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgFinish.transform.localPosition = center;
                finish.text = "" + GameSetting.CUS_NUM;
                break;
            case 4:
                imgIcon.gameObject.SetActive(false);
                imgPlus.gameObject.SetActive(false);
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgFinish.transform.localPosition = center;
                finish.text = "" + GameSetting.CUS_NUM;
                break;
            case 5:
                imgIcon.gameObject.SetActive(true);
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                finish.text = "" + GameSetting.CUS_NUM;
                break;
            case 6:
                finish.text = "" + GameSetting.TIME_LEVEL;
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                break;
            case 7:
                finish.text = "" + GameSetting.TIME_LEVEL;
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                break;
            case 8:
                finish.text = "" + GameSetting.TIME_LEVEL;
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                break;
            case 9:
                imgIcon.gameObject.SetActive(true);
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                finish.text = "" + GameSetting.CUS_NUM;
                break;
            case 10:
                finish.text = "" + GameSetting.TIME_LEVEL;
                imgFinish.sprite = Resources.Load<Sprite>("Icon/timer");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/heart");
                break;
            case 11:
                finish.text = "" + GameSetting.CUS_NUM;
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-fire");
                break;
            case 12:
                finish.text = "" + GameSetting.CUS_NUM;
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                break;
            case 13:
                finish.text = "" + GameSetting.CUS_NUM;
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                break;
            case 14:
                finish.text = "" + GameSetting.CUS_NUM;
                imgConis.sprite = Resources.Load<Sprite>("Icon/dish-spoon");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/no-angry");
                break;
            case 15:
                finish.text = "" + GameSetting.CUS_NUM;
                imgConis.sprite = Resources.Load<Sprite>("Icon/heart");
                imgIcon.sprite = Resources.Load<Sprite>("Icon/icontr");
                break;
        }
    }

    /// <summary>
    /// Flies a copy of obj's sprite to Destination and leaves obj in place. The copy sits under a
    /// throwaway wrapper whose own Canvas, with overrideSorting at sortingOrder 1, draws it above
    /// the sibling UI.
    /// </summary>
    void makeObjectPOP(GameObject obj, GameObject Destination)
    {
        GameObject parent = new GameObject("parente");
        GameObject clonePOP = new GameObject("clone");
        clonePOP.AddComponent<Image>();

        (clonePOP.GetComponent<Image>()).sprite = obj.GetComponent<Image>().sprite;
        Transform POPTRANSFORM = clonePOP.transform;
        parent.transform.SetParent(obj.transform.parent);
        // The new wrapper is still at the world origin here, so zeroing the clone's world position
        // gives it a zero local offset. Moving the wrapper onto obj below then carries the clone
        // with it.
        POPTRANSFORM.SetParent(parent.transform);
        POPTRANSFORM.localScale = obj.transform.localScale;
        POPTRANSFORM.position = Vector3.zero;
        POPTRANSFORM.rotation = Quaternion.Euler(Vector3.zero);
        parent.transform.position = obj.transform.position;
        parent.transform.localScale = new Vector3(1, 1, 1);
        parent.AddComponent<Canvas>();
        parent.GetComponent<Canvas>().overrideSorting = true;
        parent.GetComponent<Canvas>().sortingOrder = 1;


        Hashtable hash = new Hashtable();
        hash.Add("obj", parent);
        hash.Add("des", Destination);

        // The clone's wobble (0.2 out over 0.3 s, back after a 0.3 s delay) and its shrink to 0.7
        // run on the clone, while the 0.5 s flight runs on the wrapper. The two motions add
        // together instead of competing for one transform.
        iTween.MoveBy(clonePOP, iTween.Hash("x", -0.2f, "time", 0.3f));
        iTween.MoveBy(clonePOP, iTween.Hash("x", 0.2f, "time", 0.2f, "delay", 0.3f, "easetype", iTween.EaseType.easeInCubic));

        // iTween calls onComplete by name on this popup, passing the hash, so renaming that method
        // breaks the cleanup.
        iTween.MoveTo(parent, iTween.Hash("position", Destination.transform.position, "islocal", false,
            "time", 0.5f, "oncomplete", "onComplete", "oncompletetarget", gameObject, "oncompleteparams", hash, "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(clonePOP, iTween.Hash("scale", Vector3.one * 0.7f, "time", 0.5f));
    }

    /// <summary>
    /// Ends each flight: pulses the destination from 1.3 times its scale back over 0.5 s, then
    /// destroys the wrapper together with the clone.
    /// </summary>
    void onComplete(object param)
    {
        Hashtable table = (Hashtable)param;

        GameObject obj = (GameObject)table["obj"];
        GameObject des = (GameObject)table["des"];
        iTween.ScaleFrom(des, iTween.Hash("scale", Vector3.one * 1.3f, "time", 0.5f));
        Destroy(obj);
    }

    void finishAnim()
    {
        makeObjectPOP(imgFinish.gameObject, desFinish);
    }

    void coinAnim()
    {
        makeObjectPOP(imgConis.gameObject, desCoin);
    }
    void iconAnim()
    {
        makeObjectPOP(imgIcon.gameObject, desIcon);
    }

    /// <summary>
    /// Queues a 15-degree shake per active image in the order coin, finish, icon, each 0.5 s after
    /// the previous active one. With all three active, the delays are 0, 0.5 and 1.0 s; with the
    /// coin image off, the finish image starts at 0.
    /// </summary>
    void startPOP()
    {
        if (imgConis.gameObject.activeSelf)
        {
            // The oncomplete name must match a method on this popup; that method starts the
            // image's flight.
            iTween.ShakeRotation(imgConis.gameObject, iTween.Hash("delay", time * 0.5f, "amount", new Vector3(0, 0, 15), "time", 0.5f, "oncomplete", "coinAnim", "oncompletetarget", gameObject));
            time++;
        }
        if (imgFinish.gameObject.activeSelf)
        {
            iTween.ShakeRotation(imgFinish.gameObject, iTween.Hash("delay", time * 0.5f, "amount", new Vector3(0, 0, 15), "time", 0.5f, "oncomplete", "finishAnim", "oncompletetarget", gameObject));
            time++;
        }
        if (imgIcon.gameObject.activeSelf)
        {
            iTween.ShakeRotation(imgIcon.gameObject, iTween.Hash("delay", time * 0.5f, "amount", new Vector3(0, 0, 15), "time", 0.5f, "oncomplete", "iconAnim", "oncompletetarget", gameObject));
            time++;
        }

        // Reset so a later call staggers from zero again.
        time = 0;
    }

    void Start()
    {
        levelText.text = "Level " + GameSetting.Num_Levels;
        goldText.text = "" + GameSetting.STAR1;
        // Slides the card to its local origin over 1 s. startPOP fires 0.5 s after it lands, about
        // 1.5 s after Start.
        LeanTween.moveLocal(gameObject, new Vector3(0, 0, 0), 1).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            Invoke("startPOP", 0.5f);
        });

        LeanTween.rotateLocal(this.gameObject, new Vector3(0, 0, 0), 1);

        // Both timers use scaled time and run independently of the icon flights.
        Invoke("SoundGoalPlay", 0.6f);
        Invoke("MovePopup", 5);
    }

    /// <summary>
    /// Tilts the card 8 degrees over 0.3 s, then slides it toward local (1024, 768) over 0.5 s
    /// before deactivating it.
    /// </summary>
    void MovePopup()
    {
        LeanTween.rotateLocal(this.gameObject, new Vector3(0, 0, 8), 0.3f).setOnComplete(() =>
        {
            LeanTween.moveLocal(gameObject, new Vector3(1024, 768, 0), 0.5f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
            {
                gameObject.SetActive(false);

                // A tutorial whose start step was recorded without showing a panel gets that panel
                // shown here through SetStep.
                if (TutorialController.isTutorial)
                {
                    TutorialController.instance.SetStep(TutorialController.CurrentStep);
                }

            });
        });
    }

    /// <summary>
    /// Each call adds a new AudioSource. Goal types 1 to 4 play one clip, 5 to 15 the other, and
    /// any other value plays nothing.
    /// </summary>
    void SoundGoalPlay()
    {
        switch (GameSetting.isFinish)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                {
                    AudioSource audioSource = gameObject.AddComponent<AudioSource>();
                    audioSource.clip = Resources.Load<AudioClip>("Music/goal_screen_1");
                    audioSource.loop = false;
                    audioSource.volume = SettingSoundMusic.volumSound;
                    audioSource.Play();
                    break;
                }
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                {
                    AudioSource audioSource = gameObject.AddComponent<AudioSource>();
                    audioSource.clip = Resources.Load<AudioClip>("Music/goal_screen_2");
                    audioSource.loop = false;
                    audioSource.volume = SettingSoundMusic.volumSound;
                    audioSource.Play();
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Having a pointer-down handler makes this card the receiver of presses on it, so the press
    /// does not go on to objects above it.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
