/*
 * Handles presses on the tutorial hand. Only at step 5, and only while the coin at index 3 is
 * showing, it collects that coin at the pointer's world position and moves the tutorial to step 6.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandPointer : MonoBehaviour, IPointerDownHandler
{
    void Start()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        switch (TutorialController.CurrentStep)
        {
            case 5:
                GameObject coin = GameManage.instance.coins[3].gameObject;
                if (coin.activeSelf)
                {
                    Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    coin.GetComponent<CoinsEffect>().ClickCoin(mousePos);

                    TutorialController.instance.SetStep(6);
                }
                break;
            default:
                break;
        }
    }
}
