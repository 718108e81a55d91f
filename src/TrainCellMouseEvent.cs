/*
 * A mouse event component typed for TrainCell targets.
 */
using EduUtils.Events;

public class TrainCellMouseEvent : GenericMouseEvent<TrainCell>
{
}
