using UnityEngine;

/// <summary>
/// A customer: walks to its counter (_target), orders, waits, pays and leaves.
/// </summary>
public class PlayerController : MonoBehaviour {

	public static bool hungry;
	public static int curr_custom;
	public Transform _target;
	public int indexCustomer;
	public bool isHeart;
	public float _timeLeft;

	public void cupcakeEat () {
	}

	public void RemoveCharacter () {
	}
}
