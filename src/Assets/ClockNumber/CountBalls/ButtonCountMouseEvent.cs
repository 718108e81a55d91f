/*
 * Adds no members of its own to GenericMouseEvent for ButtonCountBallsGame.
 */
using EduUtils.Events;
using UnityEngine;
public class ButtonCountMouseEvent : GenericMouseEvent<ButtonCountBallsGame>
{

}
