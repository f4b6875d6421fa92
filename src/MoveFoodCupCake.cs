/*
 * Flies this object to _target inside a new wrapper parent. The wrapper is placed where the object
 * is, tweened linearly to the target's world position over 0.5 s, and then destroyed along with
 * the object.
 */
using UnityEngine;

public class MoveFoodCupCake : MonoBehaviour {
    public Transform _target;
    // Use this for initialization
    void Start () {
        GameObject parent = new GameObject("Parent");
        parent.transform.SetParent(transform.parent);
        parent.transform.localScale = Vector3.one;
        parent.transform.position = transform.position;
        transform.SetParent(parent.transform);
        transform.localScale = Vector3.one;
        float timeMove = 0.5f;
        // iTween calls onComplete by name on this object when the move ends.
        iTween.MoveTo(parent, iTween.Hash("position", _target.transform.position, "islocal", false,
            "time", timeMove, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));
    }

    void onComplete()
    {
        // Destroying the wrapper parent also removes this object under it.
        Destroy(transform.parent.gameObject);
    }
}
