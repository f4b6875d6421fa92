using UnityEngine;

/// <summary>
/// Slides its object up into place from 800 units below; loading screens call Animation right after
/// instantiating it.
/// </summary>
public class LoadingAnimation : MonoBehaviour {

		void Start () {
		
		}
	public void Animation(){
		// MoveFrom snaps the object 800 units lower and tweens it back to where it is now, so the
		// current localPosition is the resting place.
		iTween.MoveFrom(gameObject, iTween.Hash("y", gameObject.transform.localPosition.y-800, 
		                                        "easeType", iTween.EaseType.easeOutBack, 
		                                        "time", 0.7f));
	}
	

}
