/*
 * Checks framework parts without a game. It covers Randomizer draws without repeats and with
 * blocked values, FadeScreen's event order during a fade in and out, MouseEventSystem events
 * driven by Host's simulated mouse, and CandyCrushGrid lookups. Most tests begin with Host.Reset.
 * The Randomizer test seeds Random instead, so its draws come out the same each run.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Visual.FadeScreen;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The framework rules the games rest on.
    public class FrameworkTest
    {
        /// <summary>
        /// Calls getRandom n times and keeps the values in the order they were drawn.
        /// </summary>
        static List<int> Draw(Randomizer r, int n)
        {
            return Enumerable.Range(0, n).Select(i => r.getRandom()).ToList();
        }

        [Fact]
        public void RandomizerGivesEachValueOnceUntilResetAndNeverABlockedOne()
        {
            Random.InitState(3);
            Randomizer range = new Randomizer(2, 6);
            // The values are sorted, so only the set matters: five draws from 2..6 give each value
            // exactly once.
            Assert.Equal(new[] { 2, 3, 4, 5, 6 }, Draw(range, 5).OrderBy(v => v));
            Assert.False(range.randomRule.hasNumbersLeft());
            range.randomRule.Reset();
            // After Reset with 4 blocked, four draws give every other value and never 4.
            range.randomRule.addBlock(4);
            Assert.True(range.randomRule.hasNumbersLeft());
            Assert.Equal(new[] { 2, 3, 5, 6 }, Draw(range, 4).OrderBy(v => v));

            // SemiRandom over a four-element array. Each block of four draws is checked to hold
            // 0..3 once each, across three blocks.
            Randomizer semi = Randomizer.CreateRandomizer<SemiRandom>(new int[4]);
            List<int> rounds = Draw(semi, 12);
            for (int i = 0; i < 12; i += 4)
            {
                Assert.Equal(new[] { 0, 1, 2, 3 }, rounds.Skip(i).Take(4).OrderBy(v => v));
            }
        }

        [Fact]
        public void FadeInOutCoversThenSaysEachStateOnceAndUncovers()
        {
            Host.Reset();
            List<FadeState> said = new List<FadeState>();
            FadeScreen fade = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
            fade.FadeEvent += (target, state) => said.Add(state);
            // A second with no fade started produces no events.
            Host.Run(1);
            Assert.Empty(said);
            fade.FadeInOut(0.7f, 0.5f);
            // At 0.6 seconds into FadeInOut(0.7f, 0.5f) no state has been reported. By 0.8 seconds
            // four have been, and by 1.4 seconds the fifth, INVISIBLE, has arrived.
            Host.Run(0.6f);
            Assert.Empty(said);
            Host.Run(0.2f);
            Assert.Equal(new[] { FadeState.VISIBLE, FadeState.OPAQUE, FadeState.MID, FadeState.NEGATIVE_STATE }, said);
            Host.Run(0.6f);
            Assert.Equal(FadeState.INVISIBLE, said.Last());
            Assert.Equal(5, said.Count);
        }

        [Fact]
        public void MouseEventsFollowPressReleaseAndHover()
        {
            Host.Reset();
            GameObject button = new GameObject("Button");
            button.AddComponent<BoxCollider2D>();
            List<MouseEventType> said = new List<MouseEventType>();
            button.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => said.Add(type);
            Host.MouseWorld = Vector3.zero;
            // The pointer rests on the collider at the origin with the button up, and that alone
            // raises nothing.
            Host.Step();
            Assert.Empty(said);
            Host.SetMouseButton(true);
            Host.Step();
            Host.Step();
            Host.SetMouseButton(false);
            Host.Step();
            // Pressing, holding for one more step and releasing gives the first four events in a
            // fixed order.
            Assert.Equal(new[] { MouseEventType.DOWN, MouseEventType.MOUSE_DOWN, MouseEventType.PRESS, MouseEventType.PRESSED }, said.Take(4));
            // The sort moves CLICK to the front and keeps the rest in order. So CLICK may come
            // anywhere among the release events, but UP must come before MOUSE_RELEASED.
            Assert.Equal(new[] { MouseEventType.CLICK, MouseEventType.UP, MouseEventType.MOUSE_RELEASED }, said.Skip(4).OrderBy(t => t != MouseEventType.CLICK));

            said.Clear();
            // A press that starts off the collider and is released on it must not count as a
            // click.
            Host.MouseWorld = new Vector3(4, 0, 0);
            Host.SetMouseButton(true);
            Host.Step();
            Host.MouseWorld = Vector3.zero;
            Host.SetMouseButton(false);
            Host.Step();
            Assert.DoesNotContain(MouseEventType.CLICK, said);

            // With move capture on, the pointer starts outside, rests on the button for 0.1
            // seconds, and leaves. That gives ENTER first, OVER while resting, and EXIT last.
            MouseEventProccessor.Instance.captureMouseMouveEvents = true;
            Host.MouseWorld = new Vector3(4, 0, 0);
            Host.Step();
            said.Clear();
            Host.MouseWorld = Vector3.zero;
            Host.Run(0.1f);
            Host.MouseWorld = new Vector3(4, 0, 0);
            Host.Step();
            Assert.Equal(MouseEventType.ENTER, said.First());
            Assert.Contains(MouseEventType.OVER, said);
            Assert.Equal(MouseEventType.EXIT, said.Last());
        }

        [Fact]
        public void GridFindsCellsAndNeighboursInsideItOnly()
        {
            Host.Reset();
            CandyCrushGrid grid = new GameObject("Grid").AddComponent<CandyCrushGrid>();
            // Two rows of three cells each, indexed first by x and then by y.
            grid.rows = new CandyCrushCellArray[2];
            for (int x = 0; x < 2; x++)
            {
                grid.rows[x] = new CandyCrushCellArray(3);
                for (int y = 0; y < 3; y++)
                {
                    grid.rows[x][y] = new GameObject("Cell").AddComponent<CandyCrushCell>();
                }
            }
            // x = 2 is past the last row, so no cell is found.
            Assert.Null(grid.getChild(new GridPoint(2, 0)));
            // The cell below (0, 2) is (1, 2), which shows that "below" is the next x.
            Assert.Same(grid[1][2], grid.getBelow(new GridPoint(0, 2)));
            Assert.Equal(new GridPoint(1, 2), grid.getPositionOfDirectChild(grid[1][2]));
            // The corner (0, 0) has two neighbours, so only orthogonal cells inside the grid
            // count.
            Assert.Equal(2, grid.getNeighbors(new GridPoint(0, 0)).Length);
        }
    }
}
