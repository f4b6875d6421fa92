/*
 * Repeats a wobble animation on the Background object every three seconds using iTween.
 */
using UnityEngine;

public class TryButtonAnimation : MonoBehaviour {

	[SerializeField]
	private GameObject Background, Content;	

	private float time = 1f;

	// Use this for initialization
	void Start () 
	{
		// Starts immediately and repeats every 3 seconds, which matches the 3 second length of one
		// Anim sequence.
		InvokeRepeating ("Anim", 0f, 3f);


	}
	private void Anim()
	{
		// Captured before the tweens start, so the return move ends exactly where this cycle
		// began.
		Vector3 moveBackStart = Background.transform.position;

		iTween.MoveBy (Background, iTween.Hash ("y", -0.5f, "time", time, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (Background, iTween.Hash ("scale", Vector3.one * 0.8f, "time", time, "easetype", iTween.EaseType.easeOutQuart));
		iTween.RotateTo (Background, iTween.Hash ("z", 30, "time", time, "easetype", iTween.EaseType.easeOutQuart));

		// Timeline with time 1: from 0 to 1 s it drops 0.5, shrinks to 0.8 and tilts to 30; from
		// 0.5 to 1 s it tilts to -10; from 1 to 1.5 s it returns to 0; from 1 to 2 s it moves
		// home; from 1 to 3 s it scales back to 1 elastically.
		iTween.RotateTo (Background, iTween.Hash ("z", -10, "time", time / 2, "delay", time / 2, "easetype", iTween.EaseType.linear));

		iTween.RotateTo (Background, iTween.Hash ("z", 0, "time", time / 2, "delay", time, "easetype", iTween.EaseType.linear));

		iTween.MoveTo (Background, iTween.Hash ("position", moveBackStart, "time", time, "delay", time, "easetype", iTween.EaseType.easeOutQuart));
		iTween.ScaleTo (Background, iTween.Hash ("scale", Vector3.one , "time", time*2, "delay", time, "easetype", iTween.EaseType.easeOutElastic));
	}


}
