using UnityEngine;

// Rotation in the 2D plane: the angle (degrees, 0..360) of the transform's right axis around z.
public static class TransformExt
{
    public static float get2DRotation(this Transform t)
    {
        return t.eulerAngles.z;
    }

    public static void set2DRotation(this Transform t, float angle)
    {
        Vector3 euler = t.eulerAngles;
        euler.z = angle;
        t.eulerAngles = euler;
    }

    // Turns the transform so that its right axis points at target.
    public static void LookAt2D(this Transform t, Vector3 target)
    {
        Vector3 dir = target - t.position;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        if (angle < 0)
        {
            angle += 360;
        }
        t.set2DRotation(angle);
    }
}
