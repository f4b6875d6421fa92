/*
 * Shows a double-coin badge only when GameConstan.doubleCoin is set. The badge starts hidden at
 * zero scale; after five seconds it slides from an offset point into its placed position and
 * spawns a starUpgrade effect on arrival.
 */
using UnityEngine;
using System.Collections;

public class DoubleCoinAnimation : MonoBehaviour {
	public AudioSource audioSource;
	// Use this for initialization
	void Start ()
	{
		this.transform.localScale = Vector3.zero;
		if (GameConstan.doubleCoin == false) {
			this.gameObject.SetActive (false);
		} else {
			StartCoroutine (StartAnimation ());
		}
        // The volume is applied even on the branch that has just deactivated the object.
        audioSource.volume = SettingSoundMusic.volumSound;

    }

    IEnumerator StartAnimation ()
	{
		yield return new WaitForSeconds (5);
		Vector3 pos0 = this.transform.localPosition;
		Vector3 pos1 = new Vector3 (pos0.x - 150, 595, 0);
        // The move time is distance divided by 400. From (0, 295) the start point is (-150, 595),
        // about 335 units away, which gives about 0.84 s.
        float timeMove = Vector3.Distance (pos1, pos0) / 400;
        float timeRandom = Random.Range (0.6f, 1f);
		this.transform.localPosition = pos1;
        this.transform.localScale = Vector3.one;
        LeanTween.moveLocal (this.gameObject, pos0, timeMove).setOnComplete (() => {

				GameObject effect = Instantiate (Resources.Load ("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
				effect.transform.parent = this.transform;
				effect.transform.localScale = Vector3.one;
				effect.transform.localPosition = Vector3.zero;
				effect.SetActive (true);

		});
	}
}
