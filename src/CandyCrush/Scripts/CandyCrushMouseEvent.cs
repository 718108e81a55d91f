/*
 * Mouse event component the game attaches to each cell to receive presses.
 */
using EduUtils.Events;

public class CandyCrushMouseEvent : GenericMouseEvent<CandyCrushCell>
{
}
