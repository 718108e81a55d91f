using UnityEngine;

namespace EduUtils.Visual
{
    public static class Geom
    {
        // Throws obj from "from" towards "to" at speed force.
        public static void launchObj(GameObject obj, Vector3 from, Vector3 to, float force)
        {
            obj.GetComponent<Rigidbody2D>().velocity = (to - from).normalized * force;
        }
    }
}
