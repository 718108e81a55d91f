/*
 * Gives answer numbers a MouseEvent whose handlers receive the clicked GiftTypeNumber.
 */
using EduUtils.Events;
using UnityEngine;

public class GiftTypeNumberEvent : GenericMouseEvent<GiftTypeNumber>
{
}
