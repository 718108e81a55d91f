/*
 * Holds one grid cell as a sequence whose current child shows the piece placed there. In the
 * editor outside play mode, Update keeps a spawned obstacle in line with currentObstacleType. In
 * play mode, FixedUpdate refreshes occupancy: underTrain from overlaps on the Train layer, used,
 * hasRail and underBuilding from nearby colliders tagged station or rail, and isCurveShape from
 * the shown child.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

[ExecuteInEditMode]
public class TrainCell : ObjectSequence
{
    public Transform[] Obstacles;
    public enum ShapeObstacleType
    {
        NONE = 0,
        ROCK = 1,
        TREE = 2
    }


    [ReadOnly]
    public int oldIndex;
    public bool isBlocked;
    

    BoxCollider2D shapeCollider;

    [ReadOnly]
    public TrainCell mainTarget;

    public bool used;
    public bool hasRail;
    public bool underBuilding;
    public bool underTrain;
    public bool hasObstacle;

    public bool isBigShape;
    public bool isCurveShape;

    public ShapeObstacleType currentObstacleType;
    [ReadOnly]
    public ShapeObstacleType oldObstacleType;
    [ReadOnly]
    public Transform currentObstacle;


    private void Start()
    {
        if (shapeCollider == null)
        {
            shapeCollider = GetComponent<BoxCollider2D>();
        }


        // In play mode, a cell with no obstacle instance has all its obstacle state cleared.
        if (Application.isPlaying)
        {
            if(currentObstacle==null)
            {
                hasObstacle = false;
                currentObstacleType = ShapeObstacleType.NONE;
                oldObstacleType = ShapeObstacleType.NONE;
            }
        }
    }


    private void FixedUpdate()
    {
        if (Application.isPlaying)
        {
            Collider2D[] cols = new Collider2D[20];
            ContactFilter2D contactFilter = new ContactFilter2D();
            contactFilter.SetLayerMask(LayerMask.GetMask("Train"));
            if (shapeCollider.OverlapCollider(contactFilter, cols) > 0)
            {
                underTrain = true;
            }
            else
            {
                underTrain = false;
            }


            // Colliders within 0.3 units count, except edge colliders. These flags are only ever
            // set here and never cleared.
            foreach (var col in Physics2D.OverlapCircleAll(transform.position, 0.3f))
            {
                if (col.GetType() != typeof(EdgeCollider2D))
                {
                    if (col.tag == "station")
                    {
                        used = true;
                        underBuilding = true;
                        hasRail = true;
                    }
                    else if (col.tag == "rail")
                    {
                        used = true;
                        hasRail = true;
                    }
                }
            }


            // Children 3 through 6 set isCurveShape, but only while the shown child's sprite is
            // exactly white.
            if (CurrentChildIndex > 0)
            {
                if (CurrentChild.GetComponent<SpriteRenderer>().color == Color.white)
                {
                    if (CurrentChildIndex >= 3 && CurrentChildIndex <= 6)
                    {
                        isCurveShape = true;
                    }
                }

            }

            // A big or curved piece on a building cell resets its mainTarget to child 0 and
            // oldIndex 0.
            if (underBuilding)
            {
                if (isBigShape || isCurveShape)
                {
                    if (mainTarget != null)
                    {
                        mainTarget.oldIndex = 0;
                        mainTarget.setCurrentChildIndex(0);
                    }
                }
            }
        }
    }

    private void Update()
    {
        if (Application.isEditor)
        {
            if (!Application.isPlaying)
            {
                // When the type changes, the spawned obstacle is replaced. DestroyImmediate is
                // used because Destroy is not allowed outside play mode.
                if (currentObstacleType != oldObstacleType)
                {
                    oldObstacleType = currentObstacleType;
                    if (currentObstacle != null)
                    {
                        hasObstacle = false;
                        DestroyImmediate( currentObstacle.gameObject);
                    }

                    if (currentObstacleType != ShapeObstacleType.NONE && currentObstacle == null)
                    {
                        // Enum values map to Obstacles by value minus one: ROCK uses Obstacles[0]
                        // and TREE uses Obstacles[1].
                        currentObstacle = Instantiate(Obstacles[(int)currentObstacleType - 1]);
                        currentObstacle.transform.parent = transform;
                        currentObstacle.transform.localPosition = Vector3.zero;
                        hasObstacle = true;
                    }
                }
            }
        }
    }
}
