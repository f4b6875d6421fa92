using UnityEngine;

/// <summary>
/// A finished dish or drink of the first restaurant; idFood is what is on it.
/// </summary>
public class DragOderFood : MonoBehaviour {

	public int idFood;
}
