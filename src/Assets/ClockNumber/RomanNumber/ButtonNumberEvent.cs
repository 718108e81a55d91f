/*
 * Mouse-event component typed so that handlers receive ButtonNumber targets with each event type.
 */
using EduUtils.Events;
using UnityEngine;
public class ButtonNumberEvent : GenericMouseEvent<ButtonNumber>
{

}
