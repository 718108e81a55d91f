/*
 * Each physics step, draws the aim line from Origin toward the mouse, bouncing off 2D colliders,
 * and puts circle at the line's first point. Wizard reads canShoot and circle's position on
 * release. The tracer hides while the wizard is launched or cannot shoot.
 */
using System.Collections.Generic;
using EduUtils;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class ProjectileTracer : MonoBehaviour
{
    public Wizard wizard;
    public Transform Origin;
    public int currentReflections;
    public Transform circle;

    public int tDistance = 20;
    public int maxReflections = 5;
    public int defaultRayDistance = 100;

    [SerializeField]
    List<Vector3> Points;

    LineRenderer lr;
    public bool canShoot;

    void Start()
    {
        Points = new List<Vector3>();
        lr = transform.GetComponent<LineRenderer>();
    }

    void FixedUpdate()
    {

       Vector3 endingPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
       endingPosition.z = 0;
       if (wizard.launched || !wizard.canShoot)
       {
            lr.enabled = false;
            circle.gameObject.SetActive(false);
           return;
       }
       // Drawn only while the left button is held, the rotation's quaternion z is within ±0.4 and
       // the mouse is at y -4 or above.
       if (Input.GetMouseButton(0) && transform.rotation.z <= 0.4f && transform.rotation.z >= -0.4f && endingPosition.y >= -4)
       {
            circle.gameObject.SetActive(true);
            canShoot=true;
            var hitData = Physics2D.Raycast(Origin.position, (endingPosition - Origin.position).normalized, defaultRayDistance);
            currentReflections = 0;
            Points.Clear();
            Points.Add(Origin.position);

            if (hitData)
            {
                MakeProjectile(Origin.position, hitData);
            }
            else
            {
                // With no hit, the line ends tDistance units along the aim, so Points[1] always
                // exists for the circle.
                Points.Add(Origin.position + (endingPosition - Origin.position).normalized * tDistance);
            }

            lr.enabled = true;
            lr.positionCount = Points.Count;
            lr.SetPositions(Points.ToArray());

            circle.transform.position = Points[1] ;
        }
        else
        {
            lr.enabled = false;
            circle.gameObject.SetActive(false);
        }
        // This wider ±0.56 test overwrites canShoot from above, so it alone decides whether a
        // release can fire.
        if(transform.rotation.z <= 0.56f && transform.rotation.z >= -0.56f && endingPosition.y >= -4)
        {
            canShoot=true;
        }
        else
        {
            canShoot=false;
        }
    }

    private void MakeProjectile(Vector2 origin, RaycastHit2D hitData)
    {
        // Each call adds one hit point. Calls with currentReflections 0 through maxReflections add
        // points, so at most maxReflections + 1 hit points are drawn, with no tail after the last.
        if (currentReflections > maxReflections)
        {
            return;
        }

        Points.Add(hitData.point);
        currentReflections++;

        Vector2 inDir = (hitData.point - origin).normalized;
        // Mirror reflection r = d − 2(d·n)n: aiming (0.707, −0.707) at a floor with normal (0, 1)
        // gives (0.707, 0.707).
        Vector2 reflectDir = inDir - 2 * Vector2.Dot(inDir, hitData.normal) * hitData.normal;

        // Starting 0.01 along the normal keeps the new ray from hitting the same surface at
        // distance zero.
        var hitData2 = Physics2D.Raycast(hitData.point + hitData.normal * 0.01f, reflectDir, defaultRayDistance);
        if (hitData2)
        {
            MakeProjectile(hitData.point, hitData2);
        }
        else
        {
            Points.Add(hitData.point+ reflectDir * defaultRayDistance);
        }
    }
}
