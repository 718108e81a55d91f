/*
 * One engine message can raise several event types in the order listed, so a subscriber can listen
 * for whichever name it uses. The hover messages read the MouseEventProccessor flag each time they
 * arrive, so changing it takes effect at once.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    // Turns the engine's mouse messages on this object's collider into MouseEvent(target, type);
    // target is the T component of this object, or the object itself when T is GameObject.
    public class GenericMouseEvent<T> : MonoBehaviour
    {
        public event UnityAction<T, MouseEventType> MouseEvent;
        bool justEntered;

        /// <summary>
        /// Looked up anew on every raise; the cast through object lets T be GameObject or any
        /// component type.
        /// </summary>
        T target
        {
            get
            {
                if (typeof(T) == typeof(GameObject))
                {
                    return (T)(object)gameObject;
                }
                return (T)(object)GetComponent(typeof(T));
            }
        }

        void raise(params MouseEventType[] types)
        {
            foreach (MouseEventType type in types)
            {
                if (MouseEvent != null)
                {
                    MouseEvent(target, type);
                }
            }
        }

        void OnMouseDown()
        {
            raise(MouseEventType.DOWN, MouseEventType.MOUSE_DOWN, MouseEventType.PRESS);
        }

        void OnMouseDrag()
        {
            raise(MouseEventType.PRESSED);
        }

        void OnMouseUp()
        {
            raise(MouseEventType.UP, MouseEventType.MOUSE_RELEASED);
        }

        void OnMouseUpAsButton()
        {
            raise(MouseEventType.CLICK);
        }

        void OnMouseEnter()
        {
            if (MouseEventProccessor.Instance.captureMouseMouveEvents)
            {
                justEntered = true;
                raise(MouseEventType.ENTER);
            }
        }

        /// <summary>
        /// The first OVER after an ENTER is skipped, so hovering gives ENTER and then OVER from the
        /// next call on.
        /// </summary>
        void OnMouseOver()
        {
            if (justEntered)
            {
                justEntered = false;
            }
            else if (MouseEventProccessor.Instance.captureMouseMouveEvents)
            {
                raise(MouseEventType.OVER);
            }
        }

        void OnMouseExit()
        {
            // Cleared even when hover capture is off, so a stale flag cannot swallow the OVER
            // after the next entry.
            justEntered = false;
            if (MouseEventProccessor.Instance.captureMouseMouveEvents)
            {
                raise(MouseEventType.EXIT);
            }
        }
    }
}
