/*
 * Enlarges its object to 1.5 times unit scale when Hover(true) is called and sets it back to
 * exactly unit scale, not any earlier scale, otherwise.
 */
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

public class ChairButtonEvent : GenericMouseEvent<ChairButtonController>{}

public class ChairButtonController : MonoBehaviour
{
    public ObjectSequence number;
    public bool chair;
    public bool button;

    public void Hover(bool active)
    {
         if(active)
         {
             gameObject.transform.localScale = Vector3.one * 1.5f;

         }
         else
         {
             gameObject.transform.localScale = Vector3.one;
         }
    }
    
}
