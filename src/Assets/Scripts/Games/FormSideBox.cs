/*
 * Gives a selectable box the side count shown by its sequence, for FormSideGameManager to compare
 * on a press.
 */
using UnityEngine;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Common;
using DG.Tweening;
using EduUtils.Visual;

public class FormSideBox : MonoBehaviour
{

    public ObjectSequence sideNumberSequence;
    [ReadOnly]
    public int sideNumber;
    [ReadOnly]
    public bool bad = false;

    public void Init()
    {
        // Indices 0 to 3 map to 3 to 6 sides; any other index leaves sideNumber as it was.
        int index = sideNumberSequence.CurrentChildIndex;
        if (index == 0) sideNumber = 3;
        else
        if (index == 1) sideNumber = 4;
        else
        if (index == 2) sideNumber = 5;
        else
        if (index == 3) sideNumber = 6;
    }

}

public class FormSideBoxEvent : GenericMouseEvent<FormSideBox>
{
}
