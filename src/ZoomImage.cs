/*
 * On each enable, grows the object to 1.05 on X and Y over 0.25 s, then eases it back to unit
 * scale over 0.25 s.
 */
using UnityEngine;

public class ZoomImage : MonoBehaviour {
    // Use this for initialization
    void OnEnable()
    {
        LeanTween.scale(gameObject, new Vector3(1.05f, 1.05f, 1f), 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            LeanTween.scale(this.gameObject, Vector3.one, 0.25f).setEase(LeanTweenType.easeOutBack);
        });

    }

    void Start()
    {

	}
}
