namespace EduUtils.Events
{
    // A press raises DOWN, MOUSE_DOWN and PRESS; a release over the object UP and MOUSE_RELEASED (and CLICK when the
    // press began on it); PRESSED each frame the button is held; ENTER, OVER, EXIT while hovering.
    public enum MouseEventType
    {
        DOWN,
        MOUSE_DOWN,
        PRESS,
        PRESSED,
        UP,
        MOUSE_RELEASED,
        CLICK,
        ENTER,
        OVER,
        EXIT
    }
}
