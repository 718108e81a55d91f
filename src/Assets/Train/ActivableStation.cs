/*
 * Abstract base for stations; each subclass defines what Activate does.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class ActivableStation : MonoBehaviour
{

    public abstract void Activate();

}
