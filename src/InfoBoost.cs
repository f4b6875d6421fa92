/*
 * A popup that registers itself as the shared instance and scales up to full size with an
 * overshoot each time it is enabled. ClosedInfo shrinks it to zero and only then deactivates it,
 * so the next enable tweens it up again.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoBoost : MonoBehaviour
{
    public static InfoBoost instance;
    public Image icon;
    public Text title;
    public Text textContent;

    void OnEnable()
    {
        instance = this;
		LeanTween.scale(gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack);
        print("onenable");
    }
    // Use this for initialization
    void Start()
    {

    }

    public void ClosedInfo()
    {
        SoundManager.instance.SoundButtonClosed();
		LeanTween.scale(gameObject, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
			gameObject.SetActive(false);
		});
    }
}
