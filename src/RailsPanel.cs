/*
 * Runs the palette of rail pieces and the excavator button that feed RailGridBuilder. Clicking a
 * palette piece clones it as SelectedRail, an invisible copy that Update moves with the cursor and
 * whose child index the builder reads; clicking the same piece again drops it. The excavator
 * button toggles toDestroy, dropping any held piece first, and the excavator sprite follows the
 * cursor while it is on. Grid cells outside buildings are tinted white while a piece or the
 * excavator is active and cleared when it is switched off.
 */
using EduUtils.Common;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Events;
using UnityEngine.EventSystems;

public class RailsPanel : MonoBehaviour
{
    public ObjectSequence RailPrefab;
    public Transform Excavator;
    public Transform ExcavatorButton;
    public ObjectSequence[] Rails;
    public SpriteRenderer sprite;
    public TrainGrid grid;
    public RailGridBuilder railBuilder;

    /// <summary>
    /// The held copy; the builder takes its CurrentChildIndex as the piece to place.
    /// </summary>
    [ReadOnly]
    public ObjectSequence SelectedRail;
    /// <summary>
    /// The palette piece picked last, used to spot a second click on the same piece.
    /// </summary>
    [ReadOnly]
    public ObjectSequence oldRail;
    public SpriteRenderer overRender;

    /// <summary>
    /// Counts excavator button presses: the first turns the excavator on, and the second turns it
    /// off and resets the count to 0.
    /// </summary>
    private int clicks = 0;
    public bool toDestroy = false;

    public bool canClick = true;

    void Start()
    {
        foreach (ObjectSequence rail in Rails)
        {
            rail.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnRailClickEvent;
        }

        ExcavatorButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent +=
            ActivateRailDestroyOnClick;
    }

    private void ActivateRailDestroyOnClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            if (SelectedRail != null)
            {
                // Dropping a held piece also resets the count, so this press switches the
                // excavator on.
                clicks = 0;
                Destroy(SelectedRail.gameObject);
                Destroy(overRender.gameObject);
            }

            railBuilder.DoClick();
            clicks++;
            if (clicks == 1)
            {
                Activate();
            }

            else
            {
                Deactivate();
            }
        }
    }

    /// <summary>
    /// includeCells false keeps the grid tint; the palette passes it when a new piece is picked.
    /// </summary>
    private void Deactivate(bool includeCells = true)
    {
        clicks = 0;
        ExcavatorButton.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        toDestroy = false;
        Excavator.gameObject.SetActive(false);
        if (includeCells)
        {
            foreach (var gridCell in grid)
            {
                if (!gridCell.underBuilding)
                {
                    gridCell.GetComponent<SpriteRenderer>().color = Color.clear;
                }
            }
        }
    }

    private void Activate()
    {
        ExcavatorButton.GetComponent<SpriteRenderer>().color = Color.white;
        toDestroy = true;
        Excavator.gameObject.SetActive(true);
        foreach (var gridCell in grid)
        {
            if (!gridCell.underBuilding)
            {
                gridCell.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
    }

    private void OnRailClickEvent(ObjectSequence target, MouseEventType type)

    {
        if (type == MouseEventType.DOWN)
        {
            if (SelectedRail != null)
            {
                Destroy(SelectedRail.gameObject);
            }

            if (overRender != null)
            {
                Destroy(overRender.gameObject);
            }

            if (railBuilder.shapePrice != null) Destroy(railBuilder.shapePrice.gameObject);
            railBuilder.DoClick();

            // Uncommitted previews are cleared, and every cell outside buildings is highlighted
            // for the new selection.
            foreach (var gridCell in grid)
            {
                if (!gridCell.used)
                {
                    gridCell.setCurrentChildIndex(0);
                }

                if (!gridCell.underBuilding)
                {
                    gridCell.GetComponent<SpriteRenderer>().color = Color.white;
                }
            }

            ObjectSequence rail = target;
            // When the same palette piece is clicked twice, the held copy is already destroyed
            // above, so this branch only drops the selection and the tints.
            if (oldRail != null && oldRail == rail)
            {
                oldRail = null;
                Destroy(overRender.gameObject);
                foreach (var gridCell in grid)
                {
                    if (!gridCell.underBuilding)
                    {
                        gridCell.GetComponent<SpriteRenderer>().color = Color.clear;
                    }
                }

                return;
            }

            Deactivate(false);
            overRender = Instantiate(sprite, target.transform.position, Quaternion.identity);
            // Scale zero keeps the copy invisible while it follows the cursor.
            SelectedRail = Instantiate(RailPrefab, target.transform.position, Quaternion.identity);
            SelectedRail.setCurrentChildIndex(rail.CurrentChildIndex);
            SelectedRail.transform.localScale = Vector3.zero;
            oldRail = rail;
        }
    }

    void Update()
    {
        if (SelectedRail != null)
        {
            Vector3 pz = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition);
            pz.z = 0;
            SelectedRail.transform.position = pz;
        }
        else
        {
            // Once the held copy is gone, oldRail is forgotten, so the next click on that palette
            // piece selects it again.
            oldRail = null;
        }

        Vector3 p = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition);
        p.z = 0;
        if (toDestroy)
        {
            Excavator.transform.position = p;
        }
    }
}
