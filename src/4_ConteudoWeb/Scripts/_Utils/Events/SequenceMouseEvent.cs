/*
 * Binds the mouse relay to ObjectSequence, so events carry that component.
 */
using EduUtils.Visual;

namespace EduUtils.Events
{
    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence> { }
}
