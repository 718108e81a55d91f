/*
 * Base for candy sources; the game instantiates whatever getElement returns.
 */
using UnityEngine;

public abstract class ICandyGenerator : MonoBehaviour
{
    public abstract CandyCrushElement getElement();
}
