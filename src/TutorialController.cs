/*
 * Runs the step-by-step tutorial panels. Start picks a starting step from the current level and
 * whether that lesson's PlayerPrefs key is still missing. SetStep records the step in the static
 * CurrentStep and, through ActiveTutorial, shows only the Tutorial entry with that index. Other
 * scripts read CurrentStep and isTutorial and call SetStep through instance to advance.
 * FinishTutorial saves the key, so HasTutorial reports the lesson as done and it is not offered
 * again.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public static TutorialController instance;
    /// <summary>
    /// Panels indexed by step number; every step passed to ActiveTutorial needs an entry here.
    /// </summary>
    public GameObject[] Tutorial;
    public static int CurrentStep;
    public static bool isTutorial;

    public GameObject handB5;

    public GameObject btnPanT1;
    public GameObject btnDish1;
    public GameObject Coke;
    public GameObject starAnim;

    void OnEnable()
    {
        // instance and the live-object references are taken on each enable, so GameManage.instance
        // must already be set when this object is enabled.
        instance = this;
        btnPanT1 = GameManage.instance.Round_Pan[0];
        btnDish1 = GameManage.instance.ListDish_Bugger[0];
        Coke = GameManage.instance.Coke1;
    }

    // Use this for initialization
    void Start()
    {
        // Levels 1 and 2 show their first panel at once. Levels 3 to 15 only record a start step
        // and leave the panel to a later SetStep(CurrentStep), such as the one in
        // GoalPopup.MovePopup. Level 14 has no lesson.
        if (HasTutorial("TutorialDay1") && GameSetting.Num_Levels == 1)
        {
            isTutorial = true;
            SetStep(0);
        }
        else if (GameSetting.Num_Levels == 2 && HasTutorial("TutorialDay2"))
        {
            isTutorial = true;
            SetStep(10);
        }
        else if (GameSetting.Num_Levels == 3 && HasTutorial("TutorialHotdog"))
        {
            isTutorial = true;
            CurrentStep = 20;
        }
        else if (GameSetting.Num_Levels == 4 && HasTutorial("TutorialTimer"))
        {
            isTutorial = true;
            CurrentStep = 14;
        }
        else if (GameSetting.Num_Levels == 5 && HasTutorial("TutorialHeart"))
        {
            isTutorial = true;
            CurrentStep = 15;
        }
        else if (GameSetting.Num_Levels == 6 && HasTutorial("TutorialKetchup"))
        {
            isTutorial = true;
            CurrentStep = 21;
        }
        else if (GameSetting.Num_Levels == 7 && HasTutorial("TutorialTomato"))
        {
            isTutorial = true;
            CurrentStep = 22;
        }
        else if (GameSetting.Num_Levels == 8 && HasTutorial("TutorialFry"))
        {
            isTutorial = true;
            CurrentStep = 23;
        }
        else if (GameSetting.Num_Levels == 9 && HasTutorial("TutorialLecture"))
        {
            isTutorial = true;
            CurrentStep = 24;
        }
        else if (GameSetting.Num_Levels == 10 && HasTutorial("TutorialCustomerHungry"))
        {
            isTutorial = true;
            CurrentStep = 17;
        }
        else if (GameSetting.Num_Levels == 11 && HasTutorial("TutorialGem"))
        {
            isTutorial = true;
            CurrentStep = 16;
        }
        else if (GameSetting.Num_Levels == 12 && HasTutorial("TutorialItemBurn"))
        {
            isTutorial = true;
            CurrentStep = 18;
        }

        else if (GameSetting.Num_Levels == 13 && HasTutorial("TutorialCheese"))
        {
            isTutorial = true;
            CurrentStep = 25;
        }
        else if (GameSetting.Num_Levels == 15 && HasTutorial("TutorialBin"))
        {
            isTutorial = true;
            CurrentStep = 19;
        }
        else
        {
            // No pending lesson for this level, so the controller turns itself off.
            isTutorial = false;
            gameObject.SetActive(false);
        }
    }

    public void SetStep(int step)
    {
        // Set before the switch so an unknown step is still recorded; it changes no panel.
        CurrentStep = step;
        switch (step)
        {
            case 0:
                CurrentStep = 0;
                ActiveTutorial(step);
                break;
            case 1:
                CurrentStep = 1;
                ActiveTutorial(step);
                break;
            case 2:
                CurrentStep = 2;
                ActiveTutorial(step);
                // Clones the live pan button into panel 2 at the spot of its placeholder btnPanT1
                // child.
                GameObject pan = Instantiate(btnPanT1);
                pan.transform.parent = Tutorial[2].transform;
                pan.transform.localScale = Vector3.one;
                pan.transform.localPosition = Tutorial[2].transform.FindChild("btnPanT1").localPosition;
                break;
            case 3:
                CurrentStep = 3;
                // Step 3 reuses panel 2: no ActiveTutorial call, only new text and the hand image
                // switched on.
                Tutorial[2].transform.FindChild("Image/Text").GetComponent<UnityEngine.UI.Text>().text = "Tap on the burger to put it in the bun and comple the order.";
                Tutorial[2].transform.FindChild("hand/Image").gameObject.SetActive(true);
                break;
            case 4:
                CurrentStep = 4;
                ActiveTutorial(step);

                // The panel's dish copy gets food id 1 and a squash pulse to 1.2 by 1.1 and back,
                // and the live pan's MeatCompletel is cleared.
                DragOderFood dragOrder = Tutorial[4].transform.FindChild("btnDish1").GetComponent<DragOderFood>();
                dragOrder.idFood = 1;
                LeanTween.scale(dragOrder.gameObject, new Vector3(1.2f, 1.1f, 1), 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                {
                    LeanTween.scale(dragOrder.gameObject, new Vector3(1.0f, 1.0f, 1), 0.3f).setEase(LeanTweenType.easeOutBack);
                });

                btnPanT1.GetComponent<DragButton>().MeatCompletel = false;

                break;
            case 5:
                CurrentStep = 5;
                ActiveTutorial(step);
                // Hides the burger on the live first dish; HandPointer handles presses at this
                // step.
                btnDish1.transform.FindChild("Burger").gameObject.SetActive(false);
                break;
            case 6:
                CurrentStep = 6;
                ActiveTutorial(step);
                break;
            case 7:
                CurrentStep = 7;
                ActiveTutorial(step);

                DragOderFood coke = Tutorial[7].transform.FindChild("Coke").GetComponent<DragOderFood>();
                coke.idFood = 8;
                // The glass sprite follows the soda upgrade level, so SodaUp 2 loads
                // Upgrade/Up2/Soda. The live Coke stays hidden until step 8 shows it again.
                coke.gameObject.transform.FindChild("Glass").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.SodaUp + "/Soda");
                Coke.SetActive(false);
                break;
            case 8:
                CurrentStep = 8;
                ActiveTutorial(step);
                Coke.SetActive(true);
                break;
            case 9:
                CurrentStep = 9;
                ActiveTutorial(step);
                break;
            case 10:
                CurrentStep = 10;
                ActiveTutorial(step);
                break;
            case 11:
                CurrentStep = 11;
                ActiveTutorial(step);
                DragButton panTutorial = Tutorial[11].transform.FindChild("btnPanT1").GetComponent<DragButton>();
                // The panel's pan copy is set to burn.
                panTutorial.burn = true;
                break;
            case 12:
                CurrentStep = 12;
                ActiveTutorial(step);
                DragOderFood dish = Tutorial[12].transform.FindChild("btnDish1").GetComponent<DragOderFood>();
                dish.idFood = 1;
                break;
            case 13:
                CurrentStep = 13;
                ActiveTutorial(step);
                break;
            case 14:

                // Steps 14 to 16 show their own panel but record CurrentStep as 12. For example,
                // SetStep(15) shows Tutorial[15] while CurrentStep reads 12.
                CurrentStep = 12;
                ActiveTutorial(step);
                break;
            case 15:
                CurrentStep = 12;
                ActiveTutorial(step);
                break;
            case 16:
                CurrentStep = 12;
                ActiveTutorial(step);
                break;
            case 17:
                CurrentStep = 17;
                ActiveTutorial(step);
                break;
            case 18:
                CurrentStep = 18;
                ActiveTutorial(step);
                break;
            case 19:
                CurrentStep = 19;
                ActiveTutorial(step);
                break;
            case 20:
                CurrentStep = 20;
                ActiveTutorial(step);
                break;
            case 21:
                CurrentStep = 21;
                ActiveTutorial(step);
                break;
            case 22:
                CurrentStep = 22;
                ActiveTutorial(step);
                break;
            case 23:
                CurrentStep = 23;
                ActiveTutorial(step);
                break;
            case 24:
                CurrentStep = 24;
                ActiveTutorial(step);
                break;
            case 25:
                CurrentStep = 25;
                ActiveTutorial(step);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Activates the chosen panel first, then deactivates every other one. A number outside the
    /// array throws IndexOutOfRangeException.
    /// </summary>
    public void ActiveTutorial(int number)
    {

        Tutorial[number].SetActive(true);
        for (int i = 0; i < Tutorial.Length; i++)
        {
            if (i != number)
            {
                Tutorial[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same effect as FinishTutorial("TutorialDay1").
    /// </summary>
    public void FinishTutorialDay1()
    {
        isTutorial = false;
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("TutorialDay1", 1);
    }

    public void FinishTutorial(string style)
    {
        isTutorial = false;
        gameObject.SetActive(false);
        // Only the key's presence matters; HasTutorial ignores the stored value.
        PlayerPrefs.SetInt(style, 1);
    }

    public void ClickCoin()
    {
    }

    /// <summary>
    /// True while the lesson is pending, that is, while no PlayerPrefs key with this name exists.
    /// </summary>
    public static bool HasTutorial(string style)
    {
        if (!PlayerPrefs.HasKey(style))
        {
            return true;
        }
        return false;
    }
}
