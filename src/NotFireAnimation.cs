/*
 * Entrance of the no-fire badge. It starts at scale 0 and is deactivated unless
 * GameConstan.notFire is set. Otherwise, after 5 s it appears 150 units left at y 595, slides back
 * to its place, and spawns a star effect under itself.
 */
using System.Collections;
using UnityEngine;

public class NotFireAnimation : MonoBehaviour {

    public AudioSource audioSource;
	// Use this for initialization
	void Start () {
        transform.localScale = Vector3.zero;
        if (!GameConstan.notFire)
        {
            gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(StartAnimation());
        }

        audioSource.volume = SettingSoundMusic.volumSound;
    }

    private IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(5);
        Vector3 pos0 = transform.localPosition;
        Vector3 pos1 = new Vector3(pos0.x - 150, 595, 0);
        // Travel time at 400 units per second. From (100, 195) the start point is (-50, 595), a
        // distance of about 427, so the slide takes about 1.07 s.
        float timeMove = Vector3.Distance(pos1, pos0) / 400;
        float timeRandom = Random.Range(0.6f, 1);
        transform.localPosition = pos1;
        transform.localScale = Vector3.one;
        LeanTween.moveLocal(gameObject, pos0, timeMove).setOnComplete(() =>
        {
            GameObject goElementAnimation = Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
            goElementAnimation.transform.parent = transform;
            goElementAnimation.transform.localScale = Vector3.one;
            goElementAnimation.transform.localPosition = Vector3.zero;
            goElementAnimation.SetActive(true);
        });

    }
}
