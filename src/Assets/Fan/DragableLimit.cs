/*
 * Keeps an object with hasClone set clamped each frame between LeftTarget and RighTarget, one unit
 * inside each. On mouse release it returns the object to the parent recorded in Start, which
 * undoes the reparenting done while a handle is dragged.
 */
using UnityEngine;

public class DragableLimit : MonoBehaviour
{

    public Transform LeftTarget, RighTarget;

    public Transform[] Twins;

    Transform OriginalParent;

    public bool hasClone;

    // Start is called before the first frame update
    void Start()
    {
        OriginalParent = this.transform.parent.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (hasClone)
        {
            Vector3 pos = new Vector3();
            pos = transform.position;
            pos.x = Mathf.Clamp(pos.x, this.LeftTarget.position.x + 1, this.RighTarget.position.x - 1);
            transform.position = pos;

            if(Input.GetMouseButtonUp(0))
            {
                transform.SetParent(OriginalParent);
            }

        }
    }
}
