using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Common
{
    // The game's camera: lives on the main camera, so each scene has its own.
    public class EDUCam : MonoBehaviour
    {
        public static EDUCam Instance
        {
            get { return Camera.main.gameObject.GetOrAddComponent<EDUCam>(); }
        }

        public Camera attachedCamera
        {
            get { return GetComponent<Camera>(); }
        }

        public Vector3 mousePosition
        {
            get { return Input.mousePosition; }
        }
    }
}
