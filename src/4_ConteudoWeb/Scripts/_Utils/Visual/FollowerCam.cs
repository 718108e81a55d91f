using UnityEngine;

namespace EduUtils.Visual
{
    // Keeps the camera on the target: on x, and on y too when followOnY.
    public class FollowerCam : MonoBehaviour
    {
        public Transform target;
        public bool followOnY;

        void LateUpdate()
        {
            if (target == null)
            {
                return;
            }
            Vector3 position = transform.position;
            position.x = target.position.x;
            if (followOnY)
            {
                position.y = target.position.y;
            }
            transform.position = position;
        }
    }
}
