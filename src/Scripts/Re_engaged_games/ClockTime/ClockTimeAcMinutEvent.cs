/*
 * Mouse event component whose handlers receive a ClockTimeWallClock as their target.
 */
using UnityEngine;
using EduUtils.Events;

public class ClockTimeAcMinutEvent : GenericMouseEvent<ClockTimeWallClock>
{
}
