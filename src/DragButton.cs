using UnityEngine;

/// <summary>
/// Station button for the first restaurant; FoodID picks what a tap does.
/// </summary>
public class DragButton : MonoBehaviour {

	public bool MeatCompletel = false;
	public static bool isBurnt = false, ItemsRecycleBin = false;
	public bool burn = false;

	public enum Function
	{
		Sausage,
		TuongCa,
		Tomato,
		Potato,
		Lectuce,
		Chesse,
	}
	public Function FoodID;
}
