/*
 * Runs the loading overlay. On enable it plays a click sound, hides the first ten children of
 * GameManage's object when one exists, and hides a Firework object under the canvas. Animation
 * drops the panel in from below and slides the disk and items in, with the items staggered.
 * beginAnimLoading repeats Animation every 3 s and drives the progress fill from 0 to 0.97 over
 * timeLoad through changeVals. Update pulses the label's alpha every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class LoadingAnimation : MonoBehaviour
{
    [SerializeField]
    private GameObject disk;
    [SerializeField]
    private List<GameObject> item = new List<GameObject>();
    [SerializeField]
    private GameObject slider;
    [SerializeField]
    private GameObject sliderText;
    [SerializeField]
    private GameObject levelScene;
    [SerializeField]
    private Text loadingTxt;

    public float timeLoad;

    public static GameObject gameObj;


    void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
        if (GameManage.instance)
        {
            // Assumes GameManage's object has at least ten children.
            for (int i = 0; i < 10; i++)
            {
                GameManage.instance.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        var obj = GameObject.Find("Canvas/Firework");
        if (obj)
        {
            obj.SetActive(false);
        }

    }

    public void beginAnimLoading(string nameMethod, GameObject Object)
    {
        InvokeRepeating("Animation", 0, 3);
        animSlider(nameMethod, Object);
    }

    void animSlider(string nameMethod, GameObject Object)
    {
        // iTween calls changeVals by name on each update. The value stops at 0.97, so the bar
        // never reaches 100%.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 0.97f, "time", timeLoad, "onupdate", "changeVals", "onupdatetarget", this.gameObject));
    }

    /// <summary>
    /// Example: val = 0.456 gives a fill of 0.456 and the text "45%", because the cast to int
    /// truncates.
    /// </summary>
    void changeVals(float val)
    {
        slider.GetComponent<Image>().fillAmount = val;
        sliderText.GetComponent<Text>().text = ((int)(val * 100)).ToString() + "%";
    }

    void Update()
    {
        // The same Text receives the percentage from changeVals. Here it is set to a fixed label
        // every frame, and its alpha follows PingPong between 0 and 1 on a 2 s cycle.
        loadingTxt = sliderText.GetComponent<Text>();
        loadingTxt.text = "Loading...";
        loadingTxt.color = new Color(loadingTxt.color.r, loadingTxt.color.g, loadingTxt.color.b, 
            Mathf.PingPong(Time.time, 1.0f));
    }

    public void Animation()
    {
        SoundManager.PlaySound(this.gameObject, "Music/loading_screen");
        transform.position = Vector3.zero;
        iTween.MoveFrom(gameObject, iTween.Hash("y", gameObject.transform.localPosition.y-800, 
                                                "easeType", iTween.EaseType.easeOutBack, 
                                                "time", 0.7f));
        iTween.MoveFrom(disk, iTween.Hash("x", -1000, "time", .4f, "islocal", true));
        for (int i = 0; i < item.Count; i++)
        {
            // Item i starts after 0.5 + 0.2·i seconds, so item 3 begins at 1.1 s. The completion
            // target method does nothing.
            iTween.MoveFrom(item[i], iTween.Hash("y", 600, "islocal", true, "time", .4f, "delay", 0.5f + i * 0.2f, "oncomplete", "completeAnimation", "oncompletetarget", this.gameObject));
        }
       
    }
    private void completeAnimation()
    {
    }
}
