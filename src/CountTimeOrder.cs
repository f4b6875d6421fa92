/*
 * Drains an image's fill over time outside the tutorials and swaps the bar sprite once when fill
 * drops below 0.5 and again below 0.25. Setting ResetTime refills the bar and rearms both swaps,
 * and crossing half also hides the heart and clears the player's heart flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountTimeOrder : MonoBehaviour
{
    public float _TimeWait;
    public float _fillmount = 1;
    public bool ResetTime = false;
    public Image img;

    [SerializeField]
    GameObject heart;
    /// <summary>
    /// These latches make each threshold's sprite load only once per drain instead of every frame.
    /// </summary>
    bool state50 = false;
    bool state20 = false;
    public PlayerController _playerControl;

    void OnEnable()
    {
        state50 = false;
        state20 = false;

        if (_playerControl.isHeart)
        {
            heart.SetActive(true);
        }
        
    }

    void Update()
    {
        if (ResetTime)
        {
            img.sprite = Resources.Load<Sprite>("barfull");
            img.fillAmount = 1;
            ResetTime = false;

            state50 = false;
            state20 = false;
        }
        if(img.fillAmount < 0.5f &&!state50)
        {
            heart.SetActive(false);
            _playerControl.isHeart = false;

            img.sprite = Resources.Load<Sprite>("bar50");
            state50 = true;
        }

        if (img.fillAmount < 0.25f && !state20)
        {
            img.sprite = Resources.Load<Sprite>("bar20");
            state20 = true;
        }
        if (!TutorialController.isTutorial && !TutorialRes2.isTutorial)
        {
            // With _fillmount 1 and _TimeWait 10, fill drops 0.1 per second, so a full bar empties
            // in 10 seconds.
            img.fillAmount -= (_fillmount / _TimeWait) * Time.deltaTime;
        }
    }
}
