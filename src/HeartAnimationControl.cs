/*
 * Holds a single static bool, false until other code sets it.
 */
using UnityEngine;

public class HeartAnimationControl : MonoBehaviour {

	public static bool isHeartAnimation;
}
