/*
 * Holds at most one candy at a grid position. It reports readiness when it is empty, or when its
 * candy has stopped exploding and settled at the cell's origin, and it raises AnimationDone when
 * an animated drop ends. Since it runs in edit mode, its grid position can be computed from the
 * parent grid in the editor.
 */
using DG.Tweening;
using EduUtils.GameUtil;
using UnityEngine;
using UnityEngine.Events;

[ExecuteInEditMode]
public class CandyCrushCell : MonoBehaviour {
    public GridPoint position;
    public bool HasCandy
    {
        get
        {
            return currentCandy != null;
        }
    }

    public bool isReady
    {
        get
        {
            if (!HasCandy) return true;
            if (currentCandy.isExploding) return false;
            // A candy still tweening toward the origin makes the cell not ready.
            return currentCandy.transform.localPosition==Vector3.zero;
        }
    }

    public bool ReCalcPosition = false;

    public CandyCrushElement currentCandy;

    // Use this for initialization
    void Start () 
    {
        // Fills the position only when it is unset, so positions already stored are kept.
        if (Application.isEditor)
        {
            if (position == null)
            {
                calculatePosition();
            }
        }
    }

    private void calculatePosition()
    {
        position = gameObject.GetComponentInParent<CandyCrushGrid>().getPositionOfDirectChild(this);
    }

    public void AddCandy(CandyCrushElement candy, bool animated = true)
    {
        currentCandy = candy;
        currentCandy.transform.parent = transform;

        if (animated)
        {
            // The drop takes candyFallSpeed seconds at linear speed; only the animated path raises
            // AnimationDone.
            currentCandy.transform.DOLocalMove(Vector3.zero, CandyCrushConfig.getInstance().candyFallSpeed).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (AnimationDone!=null) AnimationDone(this);
            });
        }
        else
        {
            currentCandy.transform.localPosition = Vector3.zero;
        }
        
    }
    // Update is called once per frame
    void Update () 
    {
		// An inspector toggle that recomputes the position once and then resets itself.
		if (ReCalcPosition)
        {
            ReCalcPosition = false;
            calculatePosition();
        }
	}

    public override string ToString()
    {
        if (HasCandy)
        {
            return gameObject.name + " Candy:" + currentCandy;
        }
        else
        {
            return gameObject.name + " Candy: null";
        }
    }

    public void RemoveCandy()
    {
        // Requires a candy to be present; the candy is deselected before the reference is dropped.
        currentCandy.UnSelect();
        currentCandy = null;
    }

    public event UnityAction<CandyCrushCell> AnimationDone;
}
