/*
 * Sets the label's current text sprite and every number sprite to one sorting order, so the whole
 * label draws on one layer.
 */
using UnityEngine;
using EduUtils.Visual;

public class BottleVolumeLabel : MonoBehaviour
{
    public ObjectSequence text, number;

    public void SetOrderInLayer(int index)
    {
        text.CurrentChild.GetComponent<SpriteRenderer>().sortingOrder = index;
        foreach (var item in number.GetComponentsInChildren<SpriteRenderer>())
        {
            item.sortingOrder = index;
        }
    }
}
