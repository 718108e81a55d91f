using System.Linq;
using Xunit;

namespace Tests
{
    public class CandyCrushTest
    {
        // Tries neighbour swaps, left to right and top to bottom, as a player would, until one is taken.
        static bool Swap(Run r)
        {
            // Columns run 1 to 5 and rows A to E.
            for (int x = 1; x <= 5; x++)
            {
                for (char y = 'A'; y <= 'E'; y++)
                {
                    // The partner is the cell below (next letter) or to the right (next number).
                    foreach (string other in new[] { (char)(y + 1) + x.ToString(), y + (x + 1).ToString() })
                    {
                        // Partners off the board, past E or 5, are skipped.
                        if (other[0] > 'E' || other.EndsWith("6"))
                        {
                            continue;
                        }
                        int before = r.Output.Length;
                        r.Do("click " + y + x, "click " + other);
                        // A refused swap prints this message. Any other output means the swap was
                        // taken.
                        if (!r.Output.Substring(before).Contains("Wouldnt be a match!"))
                        {
                            // Gives the explosions and refill time to finish before the next swap.
                            r.Do("wait 3");
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        [Fact]
        public void SwapsThatMatchExplodeAndFillTheBarUntilTheGameIsWon()
        {
            Run r = new Run("CandyCrush", 1);
            CandyCrushMainScript main = Run.Game<CandyCrushMainScript>("Game");
            r.Do("wait 3");
            float bar = main.scalingBar.precentage;
            Assert.True(Swap(r));
            // On this board, at least one swap is refused before one is taken.
            Assert.Contains("Wouldnt be a match!", r.Output);
            // A taken swap fills the bar by at least 9.
            Assert.True(main.scalingBar.precentage >= bar + 9);
            // Stops after 30 moves at most. Each move must find a swap.
            for (int move = 0; move < 30 && !r.Ended; move++)
            {
                Assert.True(Swap(r));
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Equal(new[] { "END GAME GOOD!", "[die] 1" }, lines.Where(l => l.Length > 0).TakeLast(2));
            Assert.Equal(100, main.scalingBar.precentage);

            // This board's only seeming move (E2 down, away from the pair it makes with E1) is no match: it is mixed anew.
            r = new Run("CandyCrush", 220).Do("wait 3");
            Assert.True(Swap(r));
        }
    }
}
