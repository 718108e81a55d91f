using UnityEngine;

namespace EduUtils.Events
{
    // Mouse settings of the scene; lives on the main camera, so each scene starts with its own.
    public class MouseEventProccessor : MonoBehaviour
    {
        // When true, GenericMouseEvent raises ENTER, OVER and EXIT.
        public bool captureMouseMouveEvents;

        public static MouseEventProccessor Instance
        {
            get { return Camera.main.gameObject.GetOrAddComponent<MouseEventProccessor>(); }
        }
    }
}
