/*
 * Gives the LoadingAnimation component an empty Start method, so startup does nothing here.
 */
using UnityEngine;

public partial class LoadingAnimation : MonoBehaviour {

		void Start () {
		
		}
	

}
