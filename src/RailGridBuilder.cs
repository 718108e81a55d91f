/*
 * Turns mouse events on grid cells into building and demolishing rail pieces, charging and
 * refunding a coin counter. Start hooks one handler onto every cell. OVER previews the palette
 * piece held in RailsPanel, EXIT rolls every cell back to its committed oldIndex, and DOWN commits
 * either a build or, when the panel is in excavator mode, a demolition. Curves (cell indices 3 to
 * 6) and big shapes (7 and up) claim neighbouring cells, which point back to the piece's cell
 * through mainTarget. Update flags when the cursor leaves the play area, and the canBuild result
 * of the last OVER preview decides whether the next DOWN may build.
 */
using EduUtils.Sound;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;

public class RailGridBuilder : MonoBehaviour
{
    public AudioClip buildFX;
    public AudioClip destroyFX;
    public AudioClip clickFX;
    public TrainGrid Grid;
    public ParticleSystemCleaner SpoofFX;
    public ParticleSystemCleaner BoomFX;
    /// <summary>
    /// Coin balance shown to the player; its currentNumber is the wallet that builds and
    /// demolitions check and change through SetPrice.
    /// </summary>
    public ObjectSequenceNumberDisplay CoinSequence;
    public ExcavatorRailDestroy ExcavatorPrefab;
    public TrainValleyLevelManager mainLevel;
    /// <summary>
    /// Template for the floating cost label, cloned into shapePrice while hovering.
    /// </summary>
    public ObjectSequenceNumberDisplay Price;
    public RailsPanel rail;
    public Transform Train;

    /// <summary>
    /// Cost of placing a rail on a cell without an obstacle; removing a placed piece refunds half
    /// of it.
    /// </summary>
    public int currentPrice;
    public int rockPrice;
    public int treePrice;

    /// <summary>
    /// Set by the OVER preview when the hovered piece fits and reset on EXIT; a DOWN build is
    /// refused while it is false.
    /// </summary>
    public bool canBuild = true;
    /// <summary>
    /// Cleared once a piece is placed and set again on EXIT, so no new preview appears on that cell
    /// until the cursor leaves it.
    /// </summary>
    private bool startShow = true;
    /// <summary>
    /// Recomputed by Update every frame from the cursor position and the held piece.
    /// </summary>
    public bool outOfGridBounds = false;

    [ReadOnly]
    public ObjectSequenceNumberDisplay shapePrice;
    private SoundManager sManager;
    private SoundClip buildFXClip;
    private SoundClip destroyFXClip;
    private SoundClip clickFXClip;

    // Start is called before the first frame update
    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        // The three clips go on the SFX channel and the returned handles are kept for Play.
        buildFXClip = sManager.addSound(buildFX, "SFX");
        destroyFXClip = sManager.addSound(destroyFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        // Each cell gets its own mouse component, and all of them report to the one handler below
        // with the cell as target.
        foreach (TrainCell cell in Grid)
        {
            cell.gameObject.AddComponent<TrainCellMouseEvent>().MouseEvent +=
                OnCellClickEvent;
        }

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }

    private void OnCellClickEvent(TrainCell target, MouseEventType type)
    {
        // DOWN commits; every refusal below returns before any coins change.
        if (type == MouseEventType.DOWN)
        {
            // Cells under the train, blocked or under a building can be neither built on nor
            // cleared.
            if (target.underTrain || target.isBlocked || target.underBuilding) return;
            if (rail.toDestroy)
            {
                // Clearing an obstacle needs its full price in coins; for example 4 coins against
                // a rock priced 5 gives -1, so nothing happens.
                if (target.hasObstacle && CoinSequence.currentNumber - ObstaclePrice(target) < 0) return;
                // oldIndex 0 makes later EXIT restores show this cell as empty.
                target.oldIndex = 0;
                if (shapePrice != null) Destroy(shapePrice.gameObject);
                // Indices 7 and up are big shapes, and Init(false) is called on their Shape before
                // the cell is emptied.
                if (target.CurrentChildIndex >= 7) target.CurrentChild.GetComponent<Shape>().Init(false);
                if (target.hasObstacle)
                {
                    sManager.Play(destroyFXClip);
                    var newAnimation = Instantiate(ExcavatorPrefab, target.transform.position, Quaternion.identity);
                    newAnimation.DoAnim();
                    Instantiate(BoomFX, target.transform.position, Quaternion.identity);
                    target.currentObstacle.gameObject.SetActive(false);

                    target.hasObstacle = false;
                    // Removing an obstacle costs its price, taken only if the balance covers it.
                    if (target.currentObstacleType == TrainCell.ShapeObstacleType.ROCK)
                        SetPrice(rockPrice, true);
                    else
                        SetPrice(treePrice, true);
                }

                // Any placed piece (non-zero index) is removed as well, so a cell holding both a
                // piece and an obstacle is charged for one and refunded for the other.
                if (target.CurrentChildIndex != 0)
                {
                    sManager.Play(destroyFXClip);
                    var currObj = target.CurrentChild;
                    currObj.GetComponent<PolygonCollider2D>().enabled = false;
                    target.setCurrentChildIndex(0);
                    var newAnimation = Instantiate(ExcavatorPrefab, target.transform.position, Quaternion.identity);
                    newAnimation.DoAnim();
                    Instantiate(BoomFX, target.transform.position, Quaternion.identity);
                    target.used = false;
                    target.hasRail = false;
                    // The refund is half the build price with integer division: currentPrice 5
                    // gives back 2.
                    SetPrice(currentPrice / 2, false);
                }

                // Cells outside buildings that show nothing but still carry used get used and
                // hasRail cleared, so they count as free again.
                foreach (var gridCell in Grid)
                {
                    if (!gridCell.underBuilding && gridCell.CurrentChildIndex == 0 && gridCell.used)
                    {
                        gridCell.hasRail = false;
                        gridCell.used = false;
                    }
                }

                return;
            }
            // Build mode: there is nothing to place without a held palette piece.
            if (rail.SelectedRail == null)
                return;

            // outOfGridBounds comes from Update, and canBuild comes from the last OVER preview of
            // this cell.
            if (outOfGridBounds || !canBuild)
                return;

            // On an obstacle only the obstacle's price is checked, not the rail price; for example
            // 10 coins with a tree priced 12 gives -2, so the build is refused.
            if (CoinSequence.currentNumber - (target.hasObstacle ? ObstaclePrice(target) : currentPrice) < 0) return;
            sManager.Play(buildFXClip);
            // Cell child 0 is the empty state, so palette index n is shown as cell child n + 1;
            // palette 2 gives cell index 3, the first curve.
            int newIndex = rail.SelectedRail.GetComponent<ObjectSequence>().CurrentChildIndex;

            target.setCurrentChildIndex(newIndex + 1);
            target.oldIndex = newIndex + 1;
            // If this cell lay in another multi-cell piece's footprint, that piece (committed
            // index 3 or more) is wiped and its oldIndex forgotten.
            if (target.isBigShape || target.isCurveShape)
            {
                if (target.mainTarget != null && target.mainTarget.oldIndex >= 3)
                {
                    target.mainTarget.oldIndex = 0;
                    target.mainTarget.setCurrentChildIndex(0);
                }
            }

            // Curves use indices 3 to 6 and take three more cells.
            if (newIndex + 1 >= 3 && newIndex + 1 <= 6)
            {
                GridPoint[] points = null;
                // Indices 3 and 6 claim the offsets (1,0), (1,1) and (0,1) from this cell; 4 and 5
                // claim (1,0), (1,-1) and (0,-1).
                switch (target.CurrentChildIndex)
                {
                    case 3:
                        points = new[]
                        {
                            new GridPoint(1, 0), new GridPoint(1, 1), new GridPoint(0, 1)
                        };
                        break;
                    case 4:
                        points = new[]
                        {
                            new GridPoint(1, 0), new GridPoint(1, -1), new GridPoint(0, -1)
                        };
                        break;
                    case 5:
                        points = new[]
                        {
                            new GridPoint(1, 0), new GridPoint(1, -1), new GridPoint(0, -1)
                        };
                        break;
                    case 6:
                        points = new[]
                        {
                            new GridPoint(1, 0), new GridPoint(1, 1), new GridPoint(0, 1)
                        };
                        break;
                }

                GridPoint pos = Grid.getPositionOfDirectChild(target);

                // Off-grid offsets are skipped here, because a preview with an off-grid offset has
                // already set canBuild false.
                for (int i = 0; i < points.Length; i++)
                {
                    if (Grid.getChild(pos + points[i]) != null)
                    {
                        var targetChild = Grid.getChild(pos + points[i]);
                        // A blocked neighbour undoes the placement, and it does so before any
                        // coins are taken.
                        if (targetChild.isBlocked)
                        {
                            target.setCurrentChildIndex(0);
                            target.oldIndex = 0;
                            return;
                        }

                        // Obstacles under the footprint are hidden without charge.
                        if (targetChild.hasObstacle)
                        {
                            targetChild.hasObstacle = false;
                            targetChild.currentObstacle.gameObject.SetActive(false);
                        }

                        // Footprint cells show nothing themselves and keep oldIndex 0; mainTarget
                        // links them back to this cell, so a later build over them can clear the
                        // curve.
                        targetChild.oldIndex = 0;
                        targetChild.isCurveShape = true;
                        targetChild.mainTarget = target;

                        if (targetChild.CurrentChildIndex != 0)
                            targetChild.setCurrentChildIndex(0);
                    }
                }
            }

            // Big shapes read their footprint offsets from the Shape component on the child that
            // was just shown.
            if (newIndex + 1 >= 7)
            {
                var shape = target.CurrentChild.GetComponent<Shape>();
                GridPoint pos = Grid.getPositionOfDirectChild(target);

                // This first pass only looks for blocked cells, so a refusal leaves the footprint
                // untouched.
                for (int i = 0; i < shape.shapePoints.Length; i++)
                {
                    if (Grid.getChild(pos + shape.shapePoints[i]) != null &&
                        Grid.getChild(pos + shape.shapePoints[i]).isBlocked)
                    {
                        target.setCurrentChildIndex(0);
                        target.oldIndex = 0;
                        return;
                    }
                }

                target.isBigShape = true;
                shape.Init(true);

                for (int i = 0; i < shape.shapePoints.Length; i++)
                {
                    if (Grid.getChild(pos + shape.shapePoints[i]) != null)
                    {
                        var targetChild = Grid.getChild(pos + shape.shapePoints[i]);
                        if (targetChild.isBlocked)
                        {
                            return;
                        }

                        if (targetChild.hasObstacle)
                        {
                            targetChild.hasObstacle = false;
                            targetChild.currentObstacle.gameObject.SetActive(false);
                        }

                        // A footprint cell owned by another multi-cell piece sets that piece's
                        // committed index to 0, so the next EXIT restore removes it.
                        if (targetChild.mainTarget != null && targetChild.mainTarget.oldIndex >= 3)
                            targetChild.mainTarget.oldIndex = 0;
                        targetChild.oldIndex = 0;
                        targetChild.isBigShape = true;
                        targetChild.mainTarget = target;
                        if (targetChild.CurrentChildIndex != 0)
                            targetChild.setCurrentChildIndex(0);
                    }
                }
            }


            startShow = false;
            // The index is applied again because the footprint steps above can set cells back to
            // 0.
            target.setCurrentChildIndex(newIndex + 1);
            target.oldIndex = newIndex + 1;
            target.CurrentChild.GetComponent<PolygonCollider2D>().enabled = true;
            // White replaces the translucent preview tint set by RenderColor.
            target.CurrentChild.GetComponent<SpriteRenderer>().color = Color.white;
            target.used = true;
            // Building on an obstacle charges the obstacle price instead of currentPrice.
            if (target.hasObstacle)
            {
                if (target.currentObstacleType == TrainCell.ShapeObstacleType.ROCK)
                    SetPrice(rockPrice, true);
                else
                    SetPrice(treePrice, true);
                target.currentObstacle.gameObject.SetActive(false);
                target.hasObstacle = false;
            }
            else
            {
                SetPrice(currentPrice, true);
            }
        }
        else if (type == MouseEventType.OVER)
        {
            // OVER only previews: it changes the shown children, tints and canBuild, while
            // oldIndex keeps the committed layout for EXIT to restore.
            if (startShow && !target.isBlocked)
            {
                if (rail.toDestroy)
                {
                    if (target.underTrain)
                        return;
                    if (target.CurrentChildIndex != 0)
                    {
                        // Red marks the piece the excavator would remove, and the label shows the
                        // refund of half the build price.
                        target.CurrentChild.GetComponent<SpriteRenderer>().color = Color.red;
                        if (shapePrice == null)
                        {
                            shapePrice = Instantiate(Price);
                            // Child 4 of the label is set to frame 0 for a refund; costs use frame
                            // 1.
                            shapePrice.transform.GetChild(4).GetComponent<ObjectSequence>().setCurrentChildIndex(0);
                            shapePrice.setNumber(currentPrice / 2);
                            // Parenting the label to the excavator cursor makes it follow the
                            // mouse.
                            shapePrice.transform.parent = rail.Excavator;
                            shapePrice.transform.localPosition = new Vector3(-0.5f, 0.75f);
                        }
                    }

                    // If the cell also holds a piece, the label made above is reused and its
                    // number is replaced by the obstacle price.
                    if (target.hasObstacle)
                    {
                        if (shapePrice == null)
                        {
                            shapePrice = Instantiate(Price);
                            shapePrice.transform.GetChild(4).GetComponent<ObjectSequence>().setCurrentChildIndex(1);
                        }

                        if (target.currentObstacleType == TrainCell.ShapeObstacleType.ROCK)
                            shapePrice.setNumber(rockPrice);
                        else
                            shapePrice.setNumber(treePrice);

                        shapePrice.transform.parent = rail.Excavator;
                        shapePrice.transform.localPosition = new Vector3(-0.5f, 0.75f);
                    }

                    return;
                }

                // With canBuild false, the next DOWN does nothing.
                if (rail.SelectedRail == null || target.underBuilding || target.underTrain)
                {
                    canBuild = false;
                    return;
                }

                canBuild = true;
                int newIndex = rail.SelectedRail.GetComponent<ObjectSequence>().CurrentChildIndex;

                // The held piece is shown on the cell as a preview; oldIndex stays as committed.
                target.setCurrentChildIndex(newIndex + 1);
                if (target.isBigShape || target.isCurveShape)
                {
                    // The owning piece is only hidden, not forgotten, so EXIT brings it back.
                    if (target.mainTarget != null && target.mainTarget.oldIndex >= 3)
                        target.mainTarget.setCurrentChildIndex(0);
                }

                if (newIndex + 1 >= 3 && newIndex + 1 <= 6)
                {
                    GridPoint[] points = null;
                    switch (target.CurrentChildIndex)
                    {
                        case 3:
                            points = new[]
                            {
                                new GridPoint(1, 0), new GridPoint(1, 1), new GridPoint(0, 1)
                            };
                            break;
                        case 4:
                            points = new[]
                            {
                                new GridPoint(1, 0), new GridPoint(1, -1), new GridPoint(0, -1)
                            };
                            break;
                        case 5:
                            points = new[]
                            {
                                new GridPoint(1, 0), new GridPoint(1, -1), new GridPoint(0, -1)
                            };
                            break;
                        case 6:
                            points = new[]
                            {
                                new GridPoint(1, 0), new GridPoint(1, 1), new GridPoint(0, 1)
                            };
                            break;
                    }

                    var pos = Grid.getPositionOfDirectChild(target);

                    for (int i = 0; i < points.Length; i++)
                    {
                        if (Grid.getChild(pos + points[i]) != null)
                        {
                            var targetChild = Grid.getChild(pos + points[i]);
                            // Any footprint cell that is occupied, blocked or off the grid cancels
                            // the preview and disables building.
                            if (targetChild.underBuilding || targetChild.underTrain || targetChild.isBlocked)
                            {
                                canBuild = false;
                                target.setCurrentChildIndex(0);
                                return;
                            }

                            if (targetChild.isBigShape || targetChild.isCurveShape)
                            {
                                // Another piece that owns this footprint cell is hidden for the
                                // length of the preview.
                                if (targetChild.mainTarget != null && target != targetChild.mainTarget)
                                {
                                    targetChild.mainTarget.setCurrentChildIndex(0);
                                }
                            }

                            if (targetChild.CurrentChildIndex != 0)
                                targetChild.setCurrentChildIndex(0);
                        }
                        else
                        {
                            canBuild = false;
                            target.setCurrentChildIndex(0);
                            return;
                        }
                    }
                }

                if (newIndex + 1 >= 7)
                {
                    var shape = target.CurrentChild.GetComponent<Shape>();
                    var pos = Grid.getPositionOfDirectChild(target);

                    // The shape's arrows are hidden while it is previewed.
                    foreach (var arrow in shape.Arrows)
                    {
                        arrow.gameObject.SetActive(false);
                    }

                    for (int i = 0; i < shape.shapePoints.Length; i++)
                    {
                        if (Grid.getChild(pos + shape.shapePoints[i]) != null)
                        {
                            var targetChild = Grid.getChild(pos + shape.shapePoints[i]);
                            if (targetChild.underBuilding || targetChild.underTrain || targetChild.isBlocked)
                            {
                                canBuild = false;
                                target.setCurrentChildIndex(0);
                                return;
                            }

                            if (target != targetChild.mainTarget)
                                foreach (var arrow in shape.Arrows)
                                {
                                    arrow.gameObject.SetActive(false);
                                }

                            if (targetChild.isBigShape || targetChild.isCurveShape)
                            {
                                if (targetChild.mainTarget != null && target != targetChild.mainTarget && targetChild.mainTarget.oldIndex >= 3)
                                {
                                    targetChild.mainTarget.setCurrentChildIndex(0);
                                }
                            }

                            if (targetChild.CurrentChildIndex != 0)
                                targetChild.setCurrentChildIndex(0);
                        }
                        else
                        {
                            canBuild = false;
                            target.setCurrentChildIndex(0);
                            return;
                        }
                    }
                }

                // The grey tint and cost label appear only while the cursor is inside the play
                // area.
                if (!outOfGridBounds)
                    RenderColor(target);
            }
        }
        else if (type == MouseEventType.EXIT)
        {
            // EXIT rolls back every preview by restoring each cell to its committed oldIndex.
            if (!target.isBlocked)
            {
                canBuild = true;
                startShow = true;
                target.setCurrentChildIndex(target.oldIndex);
                if (target.CurrentChildIndex != 0)
                {
                    target.CurrentChild.GetComponent<SpriteRenderer>().color = Color.white;
                }

                if (shapePrice != null) Destroy(shapePrice.gameObject);

                foreach (TrainCell cell in Grid)
                {
                    // Restoring all cells, not just this one, also brings back pieces that were
                    // hidden because a preview overlapped their footprint.
                    cell.setCurrentChildIndex(cell.oldIndex);
                    if (cell.CurrentChildIndex == 0)
                    {
                        // On an empty cell the colliders of every piece child, from index 1 up,
                        // are disabled.
                        for (int i = 1; i < cell.children.Length; i++)
                        {
                            cell.transform.GetChild(i).GetComponent<PolygonCollider2D>().enabled = false;
                        }
                    }
                }
                
                // Used cells keep their piece; any other cell is forced back to empty.
                if (target.used)
                    return;

                target.setCurrentChildIndex(0);
            }
        }
    }

    /// <summary>
    /// Plays the click effect; RailsPanel calls it for its buttons.
    /// </summary>
    public void DoClick()
    {
        sManager.Play(clickFXClip);
    }

    // what removing the cell's rock or tree costs
    private int ObstaclePrice(TrainCell cell)
    {
        return cell.currentObstacleType == TrainCell.ShapeObstacleType.ROCK ? rockPrice : treePrice;
    }

    /// <summary>
    /// With toTake, the price is deducted only when the balance stays at 0 or above and is
    /// otherwise left unchanged, so 3 coins with price 5 stays 3; without toTake, the amount is
    /// added.
    /// </summary>
    private void SetPrice(int price, bool toTake)
    {
        var coins = CoinSequence.currentNumber;
        if (toTake)
        {
            if (coins - price >= 0)
                CoinSequence.setNumber(coins - price);
        }
        else
        {
            CoinSequence.setNumber(coins + price);
        }
    }

    /// <summary>
    /// Tints the previewed piece a half-transparent grey and, once per hover, attaches a cost label
    /// to the cell.
    /// </summary>
    private void RenderColor(TrainCell target)
    {
        if (target.CurrentChildIndex != 0)
        {
            target.CurrentChild.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        if (shapePrice == null)
        {
            shapePrice = Instantiate(Price);
            shapePrice.transform.parent = target.transform;

            // Shapes 9 and 8 get their own label offsets, and all others use a default spot above
            // the cell.
            if (target.CurrentChildIndex == 9)
            {
                shapePrice.transform.localPosition = new Vector3(-0.3f, 1.65f, 0);
            }
            else if (target.CurrentChildIndex == 8)
            {
                shapePrice.transform.localPosition = new Vector3(0.6f, 1.65f, 0);
            }
            else
            {
                shapePrice.transform.localPosition = new Vector3(-0.3f, 0.65f, 0);
            }

            // The label shows the rail price when the cell has hasRail, the obstacle price when it
            // has an obstacle, and the rail price otherwise.
            if (target.hasRail)
                shapePrice.setNumber(currentPrice);
            else if (target.hasObstacle)
            {
                if (target.currentObstacleType == TrainCell.ShapeObstacleType.ROCK)
                    shapePrice.setNumber(rockPrice);
                else
                    shapePrice.setNumber(treePrice);
            }
            else shapePrice.setNumber(currentPrice);

            shapePrice.transform.GetChild(4).GetComponent<ObjectSequence>().setCurrentChildIndex(1);
        }
    }

    /// <summary>
    /// Every frame, the cursor's world position is checked against the play area: x strictly
    /// between -10 and 10, y strictly between -5 and 4.5.
    /// </summary>
    void Update()
    {
        Vector3 pz = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pz.z = 0;
        // Leaving the area or holding no piece sets outOfGridBounds, which blocks DOWN builds and
        // OVER labels.
        if ((pz.x <= -10 || pz.x >= 10 || pz.y <= -5 || pz.y >= 4.5f) || rail.SelectedRail == null)
        {
            outOfGridBounds = true;
            foreach (var gridCell in Grid)
            {
                // Previews on uncommitted cells are cleared, while used cells keep their piece.
                if (!gridCell.used)
                {
                    gridCell.setCurrentChildIndex(0);
                }
            }
            // In excavator mode the label rides on the cursor, so it is kept.
            if (!rail.toDestroy)
                if (shapePrice != null)
                    Destroy(shapePrice.gameObject);
        }

        else
            outOfGridBounds = false;
    }
}
