/*
 * Lets the player drag the path's intermediate handles, redraws the path line while they drag,
 * then moves the character along that path with a DOTween path tween and reports each object it
 * touches. Start puts a mouse handler on every handle and a trigger handler on the character, and
 * counts the objects tagged "coin" as the collection goal. A drag runs from the mouse-down
 * handler, which sets dragTarget, through Update, which moves the handle with the cursor, to
 * UpdatePath on mouse release. Play builds the tween once per run and resumes it otherwise.
 * doneTween clears the tween and compares collected, which HitEvent handlers raise, against the
 * goal.
 */
using System;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Visual;
using EduUtils.Events;
using UnityEngine;
using UnityEngine.Events;

public class BooringLevelManager : MonoBehaviour
{
    /// <summary>
    /// Order matters: animalCollision casts a tag's index in TypeString to this enum, so the
    /// members must match that array. A tag missing from the array gives -1, which matches no
    /// member.
    /// </summary>
    public enum HitType
    {
        obstacle,
	enemy,
	coin,
        midPoint
    }

    /// <summary>
    /// The handle that follows the cursor; null when nothing is being dragged.
    /// </summary>
    [ReadOnly]
    public GameObject dragTarget;

    public Transform character;
    public PathLineCreator pathLine;
    /// <summary>
    /// Non-null while a run exists, whether playing or paused. While it is set, drags cannot start
    /// and Play resumes the run instead of building a new one.
    /// </summary>
    Tweener pathTween;

    /// <summary>
    /// Cursor-to-handle distance taken on the press frame, so the handle keeps its grip point
    /// instead of jumping to the cursor.
    /// </summary>
    private Vector3 offset;

    public event UnityAction LevelDone;
    public event UnityAction<HitType, Transform> HitEvent;

    /// <summary>
    /// When true, Update returns at once and presses start no drag.
    /// </summary>
    public bool stop;

    bool hasSpecialCircle = false;
    private DragableLimit dragTargetBound;
    /// <summary>
    /// Limits of the twin objects, which are reparented under the dragged handle so they move with
    /// it.
    /// </summary>
    private DragableLimit[] twinsTargets;

    [ReadOnly]
    public int collected, needToCollect;

    private string[] TypeString;
    /// <summary>
    /// Parents the twins had before reparenting, indexed like twinsTargets.
    /// </summary>
    private Transform[] OriginalParents;

    // Start is called before the first frame update
    void Start()
    {
	foreach(Transform t in pathLine.IntermediateObject)
	{
	    t.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += DragMouseDownEvent;
	}
        // Checked only once. If any circles exist, Update keeps regeneration on, so the line is
        // redrawn every frame.
        hasSpecialCircle = base.gameObject.GetComponentsInChildren<SpecialCircleControl>().Length > 0;

        character.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += animalCollision;

        //Get Needed collectables
        foreach(Transform t in base.GetComponentsInChildren<Transform>())
        {
            // GetComponentsInChildren skips inactive objects and includes this object itself, so
            // only active coins count.
            if(t.tag == "coin")
            {
                needToCollect++;
            }
        }

        TypeString = new string[] {"obstacle", "enemy", "coin", "midPoint"};
    }
    
    private void DragMouseDownEvent(GameObject target, MouseEventType type)
    {
	// A drag begins only on a press, with no run in progress and the level not stopped.
	if(type == MouseEventType.DOWN && pathTween == null && !stop)
	{
	    pathLine.genPath = true;
	    dragTarget = target;
            if(target.GetComponent<DragableLimit>() != null)
            {
                this.dragTargetBound = target.GetComponent<DragableLimit>();
                // The twins are parented to the dragged handle so they follow it; DragableLimit
                // returns each twin to its own parent on mouse release.
                if(dragTargetBound.hasClone)
                {
                    //Get Children
                    twinsTargets = new DragableLimit[dragTargetBound.Twins.Length];
                    for (int i = 0; i < twinsTargets.Length; i++)
                    {
                        twinsTargets[i] = dragTargetBound.Twins[i].GetComponent<DragableLimit>();
                    }
                    OriginalParents = new Transform[twinsTargets.Length];

                    for(int i = 0; i < OriginalParents.Length; i++)
                    {
                        OriginalParents[i] = twinsTargets[i].transform.parent;
                        twinsTargets[i].transform.SetParent(dragTarget.transform);
                    }
                }
            }
	}
    }

    void Update()
    {
        if(stop)
        {
            return;
        }
    	if(hasSpecialCircle)
    	{
    	    pathLine.genPath = true;
    	}

	if(dragTarget != null)
	{
	    // Depth is flattened to the 2D plane so that clamping and the offset work in x and y only.
	    Vector3 pos = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(EDUCam.Instance.mousePosition);
	    pos.z = 0;

            if (this.dragTargetBound != null)
            {

                if (Input.GetMouseButtonDown(0))
                {
                    // For example, with the cursor at (3,2) and the handle at (2,2), offset is
                    // (1,0) and the handle stays one unit to the cursor's left.
                    offset = (pos - dragTarget.transform.position);
                }

                // The cursor x is clamped one unit inside the limits before the offset is
                // subtracted. With Left at -3 and Right at 5, pos.x stays in [-2,4], and the
                // handle lands at pos.x minus offset.x.
                pos.x = Mathf.Clamp(pos.x, this.dragTargetBound.LeftTarget.position.x + 1, this.dragTargetBound.RighTarget.position.x - 1);

                dragTarget.transform.position = pos - offset;
            }
            
        }

    	// Any release ends the drag and redraws the line once, even when no drag was active.
    	if(Input.GetMouseButtonUp(0))
    	{
    	    UpdatePath();
    	}
    }

    private void UpdatePath()
    {
        if(dragTargetBound != null)
        {
            dragTargetBound = null;
        }
    	this.dragTarget = null;
    	// Called while genPath is still true, so the line is drawn one last time with the final
    	// handle positions before regeneration is switched off.
    	pathLine.Update();
    	pathLine.genPath = false;
    }

    private void animalCollision(ColliderEventSystem trigger, Collider2D other)
    {
        // The tag's position in TypeString becomes the HitType.
        HitType type = (HitType)Array.IndexOf(TypeString, other.gameObject.tag);
        if (this.HitEvent != null)
        {
            this.HitEvent(type, other.transform);
        }
        // Disabling the collider stops the same object from triggering again.
        other.enabled = false;
    }

    public void Play()
    {
        if(!character.gameObject.activeSelf)
        {
            return;
        }
        if (pathTween == null)
        {
            pathLine.setGrayscale();
            // The path is built from the handle positions at this moment, and the character starts
            // from the start point.
            character.position = pathLine.startObject.position;

            //Move player
            pathTween = character.DOPath(pathLine.getRealPath(), 8, PathType.CatmullRom, PathMode.Sidescroller2D, resolution: 31)
            .SetLookAt(0.1f).SetEase(Ease.Linear).OnComplete(doneTween);
            //Account Special Circles
            if (hasSpecialCircle)
            {
                foreach (SpecialCircleControl ss in transform.GetComponentsInChildren<SpecialCircleControl>())
                {
                    // Circles are frozen for the run.
                    ss.IsPaused = true;
                }
            }
            //Remove Movable before play
            foreach (Transform t in pathLine.IntermediateObject)
            {
                // Handles are hidden after the path has been read, so the run uses the positions
                // they had when Play was pressed.
                t.gameObject.SetActive(false);
            }
            return;
        }
        // A run already exists, so this resumes it.
        pathTween.Play();
    }

    public void Pause()
    {
        if(!character.gameObject.activeSelf)
        {
            return;
        }
        pathTween.Pause();
    }

    void doneTween()
    {
        // Reached when the tween finishes. LevelDone fires only if enough coins were collected.
        if(this.collected >= needToCollect)
        {
            if(this.LevelDone != null)
                this.LevelDone.Invoke();
            Debug.Log("Level done!");
        }
        else
        {
            Debug.Log("Not collected all hays!!!....Restart? ");
        }
        
        // Clearing the tween lets the next Play build a new run.
        pathTween = null;
    }
}
