/*
 * Holds the answer count that ShapeCountGameManager reads from the current shape.
 */
using UnityEngine;

public class ShapeCountShape : MonoBehaviour
{
    public int shapeCount;

}
