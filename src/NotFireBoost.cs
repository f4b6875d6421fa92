/*
 * In-game toggle for the first boost. When it is on, GameConstan.notFire is true. On each enable
 * it shows a lock or the boost by the "startBoost1" key. During the tutorial it grants 4 uses and
 * plays an intro animation. It then shows either a buy button (count 0) or the count label, and
 * resets the on/off state to off. ItemBoostShop calls Refresh after a purchase, and ClickUsed
 * flips the flag without changing the count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NotFireBoost : MonoBehaviour
{
    /// <summary>
    /// The flag is static and reset to false on every enable together with GameConstan.notFire, so
    /// each showing starts with the boost off.
    /// </summary>
    public static bool isUsed;
    public Image imageLock;
    public Image itemBoost;
    public Text numberText;
    [SerializeField]
    private GameObject btnBuyBoost, UsedBoost, popUpBuyBoost;
    private int numberBoost;
    public static NotFireBoost instance;
    // Use this for initialization
    void OnEnable()
    {
        if (!PlayerPrefs.HasKey("startBoost1"))
        {
            imageLock.gameObject.SetActive(true);
            itemBoost.gameObject.SetActive(false);
        }
        else
        {
            imageLock.gameObject.SetActive(false);
            itemBoost.gameObject.SetActive(true);
            // An alpha of 0.4 marks the boost as off and an alpha of 1 marks it as on; ClickUsed
            // uses the same two colours.
            itemBoost.color = new Color(1, 1, 1, 0.4f);
            if(TutorialController.HasTutorial("TutorialBoost1")){
                GameConstan.AddNumberNotFire(4);
                itemBoost.color = new Color(1, 1, 1, 1);
                StartCoroutine(AnimationOpen());
            }
            numberBoost = GameConstan.GetNumberNotFire();
            if (numberBoost == 0)
            {
                btnBuyBoost.SetActive(true);
                UsedBoost.SetActive(false);
            }
            else
            {
                btnBuyBoost.SetActive(false);
                UsedBoost.SetActive(true);
                // A count of exactly 4 is labelled "x3", so a tutorial grant of 4 on an empty
                // stock reads "x3". Any other count shows itself, so 2 shows "x2". Refresh has no
                // such case and would show "x4".
                if(numberBoost == 4){
                    numberText.text = "x3";
                }else{
                    numberText.text = "x" + numberBoost;
                }
                
            }
        }
        instance = this;
        isUsed = false;
        GameConstan.notFire = false;
    }
    public void Refresh()
    {
        numberBoost = GameConstan.GetNumberNotFire();
        if (numberBoost == 0)
        {
            btnBuyBoost.SetActive(true);
            UsedBoost.SetActive(false);
        }
        else
        {
            btnBuyBoost.SetActive(false);
            UsedBoost.SetActive(true);
            numberText.text = "x" + numberBoost;
        }
    }

    public void ClickUsed()
    {
        SoundManager.instance.SoundButtonClick();
        // With no uses left, a click plays the sound but cannot switch the boost on.
        if (numberBoost == 0)
        {
            return;
        }
        // Clicks alternate on and off, and only the colour and the global flag follow.
        isUsed = !isUsed;

        if (isUsed == true)
        {
            itemBoost.color = new Color(1, 1, 1, 1);
            GameConstan.notFire = true;
			
        }
        else
        {
            itemBoost.color = new Color(1, 1, 1, 0.4f);
            GameConstan.notFire = false;
        }
    }
    public void ClickBuy()
    {
        SoundManager.instance.SoundButtonClick();
        popUpBuyBoost.SetActive(true);
    }

    /// <summary>
    /// After 0.8 s the panel squashes to 1.2 by 1.1 and settles back over 0.3 s each, a star effect
    /// is spawned on it, and the tutorial moves to step 5. TutorialMap.instance must exist at that
    /// point.
    /// </summary>
    private IEnumerator AnimationOpen(){
        yield return new WaitForSeconds(0.8f);
        LeanTween.scale(gameObject, new Vector3(1.2f, 1.1f, 1), 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            LeanTween.scale(gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
        });
        GameObject starUpgrade = Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
        starUpgrade.transform.parent = transform;
        starUpgrade.transform.localScale = Vector3.one;
        starUpgrade.transform.localPosition = Vector3.zero;
        starUpgrade.SetActive(true);
        TutorialMap.instance.SetStep(5);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
