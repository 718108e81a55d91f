/*
 * Mouse-event component typed to HorseHover, so the handlers receive the clicked slot itself.
 */
using EduUtils.Events;

public class HorseHoverEvent: GenericMouseEvent<HorseHover>
{
}
