/*
 * Keeps a percentage clamped to 0..100 and shows it as the x scale of bar, or of this object when
 * bar is unset, so 50 gives a scale of 0.5.
 */
using UnityEngine;

namespace EduUtils.Visual
{
    // A bar filled to precentage (0..100): its bar's width scales with it.
    public class ScalingBar : MonoBehaviour
    {
        public Transform bar;
        [SerializeField]
        float value = 100;

        public float precentage
        {
            get { return value; }
            set
            {
                this.value = Mathf.Clamp(value, 0, 100);
                Transform t = bar != null ? bar : transform;
                Vector3 scale = t.localScale;
                scale.x = this.value / 100;
                t.localScale = scale;
            }
        }

        public static float calculatePrecentage(float current, float max)
        {
            // 30 of a max of 120 gives 25.
            return current * 100 / max;
        }
    }
}
