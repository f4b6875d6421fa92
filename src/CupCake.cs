/*
 * Spends one cupcake on the PlayerController with the most time left when this button is clicked.
 * The count lives in a static field that is loaded from and saved to PlayerPrefs. The chosen
 * controller has its _timeLeft zeroed and its cupcakeEat called, and a FoodCupCake effect is
 * spawned at the pointer and aimed at it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CupCake : MonoBehaviour, IPointerClickHandler
{
    public Text textNumber;
    public static int numberCupCake;
    // Use this for initialization
    void Start()
    {
        // With no stored key, the count starts at 5.
        numberCupCake = PlayerPrefsX.GetInt("numberCupCake", 5);
        textNumber.text = numberCupCake.ToString();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (numberCupCake > -1000)
        {
            PlayerController[] target = FindObjectsOfType<PlayerController>();
            if (target.Length > 0)
            {
                // Starting at 0 means only a positive _timeLeft can be chosen. For times {2, 5,
                // 5}, index ends at 1. If none is above 0, the click does nothing and no cupcake
                // is spent.
                float maxTimeLeft = 0;
                int index = 0;
                for (int i = 0; i < target.Length; i++)
                {
                    // Picks the largest _timeLeft; ties keep the first one found.
                    if (target[i]._timeLeft > maxTimeLeft)
                    {
                        maxTimeLeft = target[i]._timeLeft;
                        index = i;
                    }
                }
                if (maxTimeLeft > 0)
                {
                    print("min=" + maxTimeLeft);
					target[index]._timeLeft = 0;
					// The pointer's world position is used with z forced to 0, so the effect sits
					// on the 2D plane.
					Vector3 pos3D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    GameObject FoodEffect = Instantiate(Resources.Load("OrderEffect/FoodCupCake"), new Vector3(pos3D.x, pos3D.y, 0), Quaternion.identity) as GameObject;
                    FoodEffect.transform.SetParent(this.transform);
                    FoodEffect.GetComponent<MoveFoodCupCake>()._target = target[index].transform;
                    target[index].cupcakeEat();
                    // updateCake writes the new count to PlayerPrefs and refreshes the label.
                    numberCupCake--;
                    updateCake();
                }
            }
        }
    }

    void updateCake()
    {
        PlayerPrefs.SetInt("numberCupCake", numberCupCake);
        textNumber.text = numberCupCake.ToString();
    }
}
