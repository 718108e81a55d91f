/*
 * Runs a three-way track junction whose arrows choose the route: one arrow is selected (white,
 * with its highlight child shown) and the others are translucent grey. Init must be called to
 * reset the selection to the first arrow, wire arrow clicks to ChangeWayDirOnClick and hook the
 * trigger exit. Each frame, Update blocks changes while anything on the Train layer overlaps the
 * piece, and it keeps arrow visibility and highlights in step with the colors. Train drives the
 * rest: it claims the piece through overlapTrain, calls GetCurrentPoint on entering a point child
 * and DoBlink on a clash, and TrainExit releases the claim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;


public class Shape : MonoBehaviour
{
    public GridPoint[] shapePoints;

    public Transform[] Arrows;

    /// <summary>
    /// The selected arrow; Init sets it to the first arrow, and clicking it again does nothing.
    /// </summary>
    public Transform lastTarget;

    [ReadOnly]
    public bool canChange = true;

    public bool trainOverlaping = false;

    private Collider2D shapeCollider;

    /// <summary>
    /// The train that claimed this piece first; TrainExit clears it once the last trailer leaves
    /// the trigger.
    /// </summary>
    public Train overlapTrain;

    private SpriteRenderer shapeRender;

    private void Start()
    {
        render = GetComponent<SpriteRenderer>();
        shapeCollider = GetComponent<Collider2D>();

        //Disable All Arrows
        foreach (var arrow in Arrows)
        {
            arrow.gameObject.SetActive(false);
        }

        shapeRender = GetComponent<SpriteRenderer>();
    }


    public void Init(bool isDropped)
    {
        canChange = true;

        lastTarget = Arrows[0];
        foreach (var arrow in Arrows)
        {
            //Disable high light arrow
            if (arrow != lastTarget)
            {
                arrow.transform.GetChild(0).gameObject.SetActive(false);
            }

            arrow.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += ChangeWayDirOnClick;

            if (arrow != lastTarget)
            {
                // Update tests for exact equality with Color.white to decide which highlight child
                // to show, so these arrows count as unselected.
                arrow.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
            else
            {
                arrow.GetComponent<SpriteRenderer>().color = Color.white;
            }

            arrow.gameObject.SetActive(isDropped);
        }

        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerExited += TrainExit;
    }

    public void DoBlink()
    {
        StartCoroutine(Blink());
    }

    SpriteRenderer render;
    bool animDone = false;
    /// <summary>
    /// Runs four red/white cycles of 0.4 s each, 1.6 s in total; animDone then lets Update hold the
    /// sprite white.
    /// </summary>
    IEnumerator Blink()
    {
        animDone = false;
        for (int i = 0; i < 4; i++)
        {
            render.color = Color.red;
            yield return new WaitForSeconds(0.2f);
            render.color = Color.white;
            yield return new WaitForSeconds(0.2f);
        }
        animDone = true;
    }

    private void Update()
    {
        Collider2D[] cols = new Collider2D[20];
        ContactFilter2D contactFilter = new ContactFilter2D();
        contactFilter.SetLayerMask(LayerMask.GetMask("Train"));
        if (shapeCollider.OverlapCollider(contactFilter, cols) > 0)
        {
            trainOverlaping = true;
            canChange = false;
        }
        else
        {
            trainOverlaping = false;
            canChange = true;
        }

        if (animDone == true)
        {
            render.color = Color.white;
        }

        // Arrows hide whenever the piece is not exactly white, so they vanish during Blink's red
        // phases.
        foreach (var arrow in Arrows)
        {
            arrow.gameObject.SetActive((shapeRender.color == Color.white));
        }

        foreach (var arrow in Arrows)
        {
            if (arrow.GetComponent<SpriteRenderer>().color == Color.white)
            {
                arrow.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                arrow.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    public void GetCurrentPoint(Transform hitPoint)
    {
        // The hit point's sibling index picks the two arrows that a train entering there may be
        // routed to: 0 gives arrows 1 and 2, 1 gives 0 and 1, and any other index gives 0 and 2.
        var sib = hitPoint.GetSiblingIndex();
        Transform[] arrw = new Transform[2];
        if (sib == 0)
        {
            arrw[0] = Arrows[1];
            arrw[1] = Arrows[2];
        }
        else if (sib == 1)
        {
            arrw[0] = Arrows[0];
            arrw[1] = Arrows[1];
        }
        else
        {
            arrw[0] = Arrows[0];
            arrw[1] = Arrows[2];
        }

        // If either candidate is already selected the route stays. Otherwise one candidate is
        // chosen at random through the click handler and its canChange check; for example, sibling
        // 0 with both arrows grey may select arrow 2.
        if (arrw[0].GetComponent<SpriteRenderer>().color == Color.white || arrw[1].GetComponent<SpriteRenderer>().color == Color.white)
        {
            canChange = false;
            return;
        }

        int ran = Random.Range(0, arrw.Length);
        var sel = arrw[ran];
        ChangeWayDirOnClick(sel.gameObject, MouseEventType.CLICK);

        canChange = false;
    }

    void TrainExit(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag == "trailer")
        {
            if (other.GetComponent<Trailer>().isLastTrailer)
            {
                overlapTrain = null;
            }
        }
    }
    void ChangeWayDirOnClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canChange)
            {
                if (lastTarget == target.transform)
                {
                    return;
                }

                target.GetComponent<SpriteRenderer>().color = Color.white;
                target.transform.GetChild(0).gameObject.SetActive(true);
                foreach (var arrw in Arrows)
                {
                    if (arrw != target.transform)
                    {
                        arrw.transform.GetChild(0).gameObject.SetActive(false);
                        // Other arrows lose their highlight and drop to alpha 0.5 but keep their
                        // RGB, so a formerly white arrow becomes translucent white and no longer
                        // equals Color.white.
                        var rend = arrw.GetComponent<SpriteRenderer>();
                        var targetColor = rend.color;
                        targetColor.a = 0.5f;
                        rend.color = targetColor;
                    }
                }
                lastTarget = target.transform;
            }
        }
    }

}
