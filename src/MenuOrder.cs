/*
 * Marks one food slot of an order as done: it swaps in the done sprite at native size, pops the
 * slot to 1.2 over 0.4 s, then shrinks it to zero over 1.5 s. id must be a valid index into
 * listFood.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOrder : MonoBehaviour {
    public Image[] listFood;

	public void SetDone(int id)
	{
        if (listFood != null)
        {
            listFood[id].sprite = Resources.Load<Sprite>("Order/done_order");
            listFood[id].SetNativeSize();
            LeanTween.scale(listFood[id].gameObject, new Vector3(1.2f, 1.2f, 1f), 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
            {

                // The image may have been destroyed during the first tween, so it is checked
                // before the shrink starts.
                if(listFood[id])
                    LeanTween.scale(listFood[id].gameObject, Vector3.zero, 1.5f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
                    {});
            });
        }
	}
}
