using System.Linq;
using Xunit;

namespace Tests
{
    public class TetrisTest
    {
        // Five O pieces side by side fill the two bottom rows; the first one also bumps into the wall.
        static readonly string[] Layer = { "AAAAAAA", "AAAA", "AA", "", "DD" };

        static void DropLayer(Run r)
        {
            foreach (string keys in Layer)
            {
                foreach (char k in keys)
                {
                    r.Do("key " + k);
                }
                // Holding S drops the piece to the bottom.
                r.Do("hold S 0.8");
            }
            r.Do("wait 3");
        }

        [Fact]
        public void FullRowsGoToTheIglooUntilItIsDoneAndAStackAboveTheTopLoses()
        {
            Run r = new Run("Tetris", 1, "O");
            global::Tetris game = Run.Game<global::Tetris>("SCRIPT");
            DropLayer(r);
            // Clearing rows only pops; it does not end the game.
            Assert.Equal("[sound] pop", r.Output.Trim());
            // Two rows at once: two steps of the igloo (0.5 each).
            Assert.Equal(1f, game.igloo.shapeRenders[0].color.a, 2);
            // The bottom-left cell is empty after the clear.
            Assert.Null(game.grid[0, 0]);
            // A second layer fills the igloo and wins.
            DropLayer(r);
            Assert.EndsWith("END GAME GOOD!\n[die] 1", r.Output.Trim());
            Assert.True(r.Ended);

            r = new Run("Tetris", 1, "O");
            // Six O pieces in one column stack past the top and lose.
            r.Do(Enumerable.Repeat("hold S 0.8", 6).ToArray());
            Assert.EndsWith("END GAME BAD\n[die] 0", r.Output.Trim());
        }
    }
}
