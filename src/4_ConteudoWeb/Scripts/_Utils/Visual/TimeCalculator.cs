using UnityEngine;

namespace EduUtils.Visual
{
    // The time a move takes at a constant speed: time for every distance.
    public class TimeCalculator
    {
        float distance;
        float time;

        public TimeCalculator(float distance, float time)
        {
            this.distance = distance;
            this.time = time;
        }

        public float calcTime(Vector3 from, Vector3 to)
        {
            return Vector3.Distance(from, to) * time / distance;
        }
    }
}
