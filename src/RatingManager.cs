using UnityEngine;

public class RatingManager : MonoBehaviour {

	public static bool showRateStand;
}
