/*
 * Runs a match-three board: it fills cells with generated candies, lets the player swap two
 * adjacent candies only when the swap forms a line, and keeps applying gravity, top-row refills
 * and match explosions. The per-frame Update and every cell's AnimationDone both drive updateGrid,
 * which does gravity, refill, match removal and the no-moves check in that order. Match finding
 * rests on getLinked, which grows a group from runs of two or more same-type neighbors, and on
 * wouldBeMatch, which uses it to test a placement that hasn't happened yet. The selected cell,
 * isMixing and gameEnabled are shared by the click handler, the update pass and the remix
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using UnityEngine;
using UnityEngine.Events;

public class CandyCrushGame : MonoBehaviour
{
    /// <summary>
    /// Returns the cell next to a position in one direction; callers treat null as no cell there.
    /// </summary>
    delegate CandyCrushCell CheckDirection(GridPoint position);

    public CandyCrushGrid grid;
    public ICandyGenerator candyGenerator;
    public bool gameEnabled = true;
    CandyCrushConfig config;

    Vector3 cellSize;
    /// <summary>
    /// The cell whose candy is selected, or null; doGravity and checkMatches clear it when that
    /// candy moves or explodes.
    /// </summary>
    CandyCrushCell selectedCell;
    public event UnityAction NoMoreMoves;
    public event UnityAction DoneMove;
    public event MatchDoneDelegate MatchDone;
    public delegate void MatchDoneDelegate(int type, int count);

    CheckDirection[] allCheckers;
    CheckDirection[][] groupedChekcers;

    void Start()
    {
        config = CandyCrushConfig.getInstance();
        // Every cell is taken to be the size of the [0][0] collider; fillFirstRow uses its height
        // to spawn candies one cell above the board.
        cellSize = grid[0][0].GetComponent<Collider2D>().bounds.size;
        // Order is above, below, left, right; getLinked and hasValidMoves loop over all four.
        allCheckers = new CheckDirection[4] { grid.getAbove, grid.getBelow, grid.getToLeft, grid.getToRight };


        if (config.startFilled)
        {
            var boardDone = false;
            // When initial matches aren't allowed, the whole board is refilled and rechecked until
            // no group of three is found, destroying the previous candies at once so the next pass
            // refills the same cells.
            while (!boardDone)
            {
                foreach (var c in grid)
                {
                    var candy = Instantiate(candyGenerator.getElement());
                    c.AddCandy(candy, false);
                }

                if (config.canHaveIntialMatches)
                {
                    boardDone = true;
                }
                else
                {
                    boardDone = !hasMatchOnBoard();
                    if (!boardDone)
                    {
                        foreach (CandyCrushCell cell in grid)
                        {
                            DestroyImmediate(cell.currentCandy.gameObject);
                        }
                    }
                }
            }
        }
        else
        {
            // An empty start board only seeds row 0; gravity and refills in updateGrid fill the
            // rest.
            fillFirstRow();
        }


        // Each finished cell animation re-runs updateGrid, so falls and swaps chain without
        // waiting for the next frame.
        foreach (var c in grid)
        {
            c.AnimationDone += CellAnimDone;
            var mce = c.gameObject.AddComponent<CandyCrushMouseEvent>();
            mce.MouseEvent += doCellClick;
        }
    }

    /// <summary>
    /// A press is handled as a two-step selection: the first press selects a movable candy, a
    /// second press on the same cell deselects it, a press on a non-neighbor moves the selection
    /// there, and a press on a neighbor swaps only if the swap forms a match. Presses on cells that
    /// aren't ready, or while gameEnabled is false, are ignored.
    /// </summary>
    private void doCellClick(CandyCrushCell target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && target.isReady && gameEnabled)
        {
            if (!target.HasCandy || target.currentCandy.movable == false) return;
            if (selectedCell == null)
            {
                target.currentCandy.Select();
                selectedCell = target;
                return;
            }
            else
            {
                if (selectedCell == target)
                {
                    selectedCell.currentCandy.UnSelect();
                    selectedCell = null;
                    return;
                }

                if (System.Array.IndexOf(grid.getNeighbors(selectedCell.position), target.position) != -1)
                {
                    // Tests both sides of the swap: the selected type placed at the target with
                    // its old cell treated as vacated, and the target type placed at the selected
                    // cell. Either one forming a line allows the move.
                    var wouldMatch = (wouldBeMatch(target.position, selectedCell.currentCandy.type, selectedCell.position)) ||
                                     wouldBeMatch(selectedCell.position, target.currentCandy.type, target.position);

                    if (!wouldMatch)
                    {
                        Debug.Log("Wouldnt be a match!");
                        selectedCell.currentCandy.UnSelect();
                        selectedCell = null;
                        return;
                    }

                    var candy = selectedCell.currentCandy;
                    var targetCandy = target.currentCandy;

                    // Both candies are taken out before either is put back, since each cell
                    // receives the other's candy.
                    selectedCell.RemoveCandy();
                    target.RemoveCandy();

                    selectedCell.AddCandy(targetCandy, true);
                    target.AddCandy(candy, true);
                    selectedCell = null;

                    candy.UnSelect();
                    targetCandy.UnSelect();

                    if (DoneMove != null) DoneMove();
                }
                else
                {
                    // The failed pair is dropped and the new press becomes the selection.
                    Debug.Log("Not a neighbor!");
                    selectedCell.currentCandy.UnSelect();
                    selectedCell = target;
                    target.currentCandy.Select();
                }
            }
        }
    }

    private void CellAnimDone(CandyCrushCell cell)
    {
        updateGrid();
    }

    /// <summary>
    /// Puts a new candy into each empty cell of row 0, placing its object one cell height higher in
    /// world space; a cell at y 2 with cellSize.y 0.5 gets a candy at y 2.5. Lower rows fill only
    /// through doGravity.
    /// </summary>
    private void fillFirstRow()
    {
        for (int i = 0; i < grid.cols; i++)
        {
            var cell = grid[0][i];
            if (!cell.HasCandy)
            {
                var position = cell.transform.position;
                position.y += cellSize.y;
                var candy = Instantiate(candyGenerator.getElement());
                candy.transform.position = position;
                cell.AddCandy(candy);
            }
        }
    }


    void Update()
    {
        updateGrid();
    }

    /// <summary>
    /// Set while Remix runs; updateGrid does nothing until it is cleared.
    /// </summary>
    bool isMixing = false;

    /// <summary>
    /// Gravity runs first, then row 0 is refilled into the gaps it left, then matches among ready
    /// cells are cleared, then moves are tested. With no move and remixing off, NoMoreMoves is
    /// raised on every call, since Update keeps calling this.
    /// </summary>
    private void updateGrid()
    {
        if (isMixing || !gameEnabled) return;
        doGravity();
        fillFirstRow();
        checkMatches();
        if (!hasValidMoves())
        {
            if (NoMoreMoves != null) NoMoreMoves();
            if (config.RemixOnNoMoves)
            {
                // Debug.Break pauses play in the Unity editor before the remix starts.
                Debug.Break();
                isMixing = true;
                StartCoroutine(Remix());
            }
        }
    }

    /// <summary>
    /// Takes every cell's candy off the board and deals the same candies back in random order until
    /// the layout has a valid move and, unless initial matches are allowed, no ready group of
    /// three. All attempts run within one frame; the wait of candyFallSpeed seconds comes only
    /// after a valid layout, then updateGrid may resume.
    /// </summary>
    IEnumerator Remix()
    {
        var mixDone = false;
        var candyList = new List<CandyCrushElement>();
        foreach (var c in grid)
        {
            candyList.Add(c.currentCandy);
            c.RemoveCandy();
        }

        while (!mixDone)
        {
            mixDone = true;
            var rand = new Randomizer(candyList);
            foreach (CandyCrushCell c in grid)
            {
                c.AddCandy(candyList[rand.getRandom()]);
            }

            if (hasMatchOnBoard() && !config.canHaveIntialMatches)
            {
                mixDone = false;
            }

            if (!hasValidMoves())
            {
                mixDone = false;
            }
        }

        yield return new WaitForSeconds(config.candyFallSpeed);
        isMixing = false;
    }

    /// <summary>
    /// Only ready cells holding a candy are tested, so moving candies never count here.
    /// </summary>
    private bool hasMatchOnBoard()
    {
        foreach (var c in grid)
        {
            if (c.HasCandy && c.isReady)
            {
                var linkCount = getLinked(c.position, c.currentCandy.type).Count;
                if (linkCount >= 3)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Reports a move as soon as any cell is not ready or is empty, so a board still in motion
    /// counts as playable. Otherwise each cell's candy is tested in each existing neighbor's place,
    /// with the cell's own position treated as vacated.
    /// </summary>
    private bool hasValidMoves()
    {
        foreach (var c in grid)
        {
            if (!c.isReady)
            {
                return true;
            }

            if (!c.HasCandy) return true;
            foreach (CheckDirection n in allCheckers)
            {
                var neighbor = n(c.position);
                if (neighbor == null) continue;
                if (wouldBeMatch(neighbor.position, c.currentCandy.type, c.position))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private bool isAllReady(List<CandyCrushCell> list)
    {
        foreach (var cc in list)
        {
            if (!cc.isReady) return false;
        }

        return true;
    }

    /// <summary>
    /// Collects the linked group of every candied cell, keeps only groups whose cells are all
    /// ready, and explodes those candies. Each member of a group yields the same group again, so a
    /// straight line of three gives three lists and nine entries in allReady.
    /// </summary>
    private void checkMatches()
    {
        List<CandyCrushCell> all = null;
        List<List<CandyCrushCell>> allLists = null;
        List<CandyCrushCell> allReady = null;

        bool hasAll = false;
        bool hasLinks = false;

        foreach (var c in grid)
        {
            if (c.HasCandy)
            {
                var linked = getLinked(c.position, c.currentCandy.type);
                if (linked.Count >= 3)
                {
                    if (!hasLinks)
                    {
                        hasLinks = true;
                        all = new List<CandyCrushCell>();
                        allLists = new List<List<CandyCrushCell>>();
                    }

                    all.AddRange(linked);
                    allLists.Add(linked);
                }
            }
        }

        if (hasLinks)
        {
            foreach (var list in allLists)
            {
                if (isAllReady(list))
                {
                    if (!hasAll)
                    {
                        hasAll = true;
                        allReady = new List<CandyCrushCell>();
                    }

                    allReady.AddRange(list);
                }
            }
        }

        if (hasAll)
        {
            List<CandyCrushElement> candiesToStir = new List<CandyCrushElement>();
            foreach (var cell in allReady)
            {
                // A cell whose candy explodes can't stay selected.
                if (cell == selectedCell) selectedCell = null;

                // Duplicates are dropped here so each candy is counted once for MatchDone.
                if (!candiesToStir.Contains(cell.currentCandy)) candiesToStir.Add(cell.currentCandy);


                cell.currentCandy.UnSelect();
                // Removing before adding leaves a single ExplosionDone handler even though the
                // same candy is reached once per repeated list.
                cell.currentCandy.ExplosionDone -= Candy_ExplosionDone;
                cell.currentCandy.ExplosionDone += Candy_ExplosionDone;
                cell.currentCandy.Explode();
            }

            // Counts exploded candies per type; a line of three type-2 candies raises MatchDone(2,
            // 3).
            var dict = new Dictionary<int, int>();
            foreach (var candy in candiesToStir)
            {
                if (dict.ContainsKey(candy.type))
                {
                    dict[candy.type] += 1;
                }
                else
                {
                    dict.Add(candy.type, 1);
                }
            }

            foreach (var type in dict.Keys)
            {
                if (MatchDone != null) MatchDone(type, dict[type]);
            }
        }
    }

    /// <summary>
    /// The candy object is destroyed only when its explosion reports completion.
    /// </summary>
    private void Candy_ExplosionDone(CandyCrushElement target)
    {
        Destroy(target.gameObject);
    }

    /// <summary>
    /// Moves each ready candy one cell down when the cell below exists and is empty; later update
    /// passes let it fall further.
    /// </summary>
    private void doGravity()
    {
        foreach (var c in grid)
        {
            if (c.HasCandy && c.isReady)
            {
                if (grid.hasBelow(c.position) && !grid.getBelow(c.position).HasCandy)
                {
                    grid.getBelow(c.position).AddCandy(c.currentCandy);
                    c.RemoveCandy();
                    if (c == selectedCell)
                    {
                        selectedCell = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tests whether a candy of candyType at position would complete a line of three, with
    /// ignorePosition treated as vacated because the swapped candy leaves it. The getLinked group
    /// starts with the cell at position, so only entries 1 and 2 after removing the ignored cell
    /// must be ready.
    /// </summary>
    bool wouldBeMatch(GridPoint position, int candyType, GridPoint ignorePosition)
    {
        var linked = getLinked(position, candyType);

        CandyCrushCell ignoreCell = grid.getChild(ignorePosition);

        linked.Remove(ignoreCell);

        if (linked.Count >= 3)
        {
            var okay = true;
            for (int i = 1; i <= 2; i++)
            {
                if (!linked[i].isReady)
                {
                    okay = false;
                    break;
                }
            }
            if (okay) return true;
        }
        else
        {
            // getLinked only follows runs of two in one direction, so a candy dropped between two
            // single matches, as in A _ A, gives a group of one; this checks the two opposite
            // cells on each axis for that case.
            CheckDirection[][] pairs = new CheckDirection[2][]
            {
                new CheckDirection[2] {grid.getAbove, grid.getBelow},
                new CheckDirection[2] {grid.getToLeft, grid.getToRight}
            };


            foreach (CheckDirection[] cPairs in pairs)
            {
                var cell1 = cPairs[0](position);
                var cell2 = cPairs[1](position);

                if (cell1 != null && cell2 != null && cell1.HasCandy && cell2.HasCandy &&
                    cell1.position != ignorePosition &&
                    cell2.position != ignorePosition)
                {
                    if (cell1.isReady && cell2.isReady && cell1.currentCandy.type == candyType &&
                        cell2.currentCandy.type == candyType)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Grows a group from the cell at position: each pass expands one not-yet-expanded member,
    /// looking in all four directions for a run of at least two candies of candyType and adding
    /// those runs. It ends when a pass finds nothing to expand. The start cell is included whatever
    /// its own candy is, which lets wouldBeMatch test placements. Two matches to the right plus two
    /// below give a group of five.
    /// </summary>
    List<CandyCrushCell> getLinked(GridPoint position, int candyType)
    {
        var returnList = new List<CandyCrushCell>();
        var dones = new List<CandyCrushCell>();
        var tempList = new List<CandyCrushCell>();

        returnList.Add(grid.getChild(position));
        var stop = false;
        while (!stop)
        {
            tempList.Clear();
            stop = true;
            foreach (CandyCrushCell c in returnList)
            {
                // The stop flag lets only one unexpanded cell be handled per pass; the rest wait
                // for later passes.
                if (stop == true && !dones.Contains(c))
                {
                    dones.Add(c);
                    stop = false;

                    foreach (CheckDirection n in allCheckers)
                    {
                        var inDirection = fillLinkedInDirection(c.position, candyType, n);
                        if (inDirection.Count >= 2)
                        {
                            tempList.AddRange(inDirection);
                        }
                    }
                }
            }

            // New cells are added after the loop because returnList is enumerated above.
            foreach (CandyCrushCell tempCell in tempList)
            {
                if (!returnList.Contains(tempCell))
                {
                    returnList.Add(tempCell);
                }
            }
        }

        return returnList;
    }


    /// <summary>
    /// Walks from position in one direction, appending each consecutive neighbor of candyType to a
    /// shared list until a missing or empty cell, another type or an already listed cell ends the
    /// run; neighbors A, A, B with candyType A give two cells. forLoopList holds at most one cell,
    /// so the recursion is a straight walk.
    /// </summary>
    List<CandyCrushCell> fillLinkedInDirection(GridPoint position, int candyType, CheckDirection checker,
        List<CandyCrushCell> prevList = null)
    {
        var linked = prevList == null ? new List<CandyCrushCell>() : prevList;

        var forLoopList = new List<CandyCrushCell>();

        var neighbor = checker(position);

        if (neighbor != null && neighbor.HasCandy && neighbor.currentCandy.type == candyType &&
            !linked.Contains(neighbor))
        {
            forLoopList.Add(neighbor);
            linked.Add(neighbor);
        }


        foreach (var f in forLoopList)
        {
            fillLinkedInDirection(f.position, candyType, checker, linked);
        }

        return linked;
    }
}
