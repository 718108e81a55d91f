/*
 * Relays this object's 2D trigger enter and exit and collision enter messages as C# events that
 * pass the relay itself as sender, so one handler can serve many objects. Collisions pass only the
 * other collider, and a message with no handler attached is dropped.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    // Forwards this object's trigger and collision messages as events.
    public class ColliderEventSystem : MonoBehaviour
    {
        public event UnityAction<ColliderEventSystem, Collider2D> TriggerEntered;
        public event UnityAction<ColliderEventSystem, Collider2D> TriggerExited;
        public event UnityAction<ColliderEventSystem, Collider2D> ColliderEntered;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (TriggerEntered != null)
            {
                TriggerEntered(this, other);
            }
        }

        void OnTriggerExit2D(Collider2D other)
        {
            if (TriggerExited != null)
            {
                TriggerExited(this, other);
            }
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (ColliderEntered != null)
            {
                ColliderEntered(this, collision.collider);
            }
        }
    }
}
