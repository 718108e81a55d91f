/*
 * Runs Apple once for each of the game numbers 0 to 3, passed as an extra argument, and checks
 * that a wrong digit costs a life, a right one scores, and filling every slot wins.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class AppleTest
    {
        [Fact]
        public void EachGameNumberTakesTheRightDigitsCostsALifeForAWrongOneAndWins()
        {
            for (int g = 0; g < 4; g++)
            {
                Run r = new Run("Apple", g + 1, g.ToString());
                AppleGameManager game = Run.Game<AppleGameManager>("Game");
                int first = game.asnwers[0].number.CurrentChildIndex;
                // (first + 1) % 10 always differs from first (9 gives Button0), so the first click
                // is wrong and the second is right.
                r.Do("click Button" + (first + 1) % 10, "click Button" + first);
                Assert.Equal(new[] { "bad", "[life] 2", "[sound] good", "good" }, Lines(r).Skip(1).Take(4));
                while (!r.Ended)
                {
                    r.Do("click Button" + game.asnwers[game.currentAnswer].number.CurrentChildIndex, "wait 1.5");
                }
                // Slots marked skip are never asked, so only the other slots count towards the
                // good lines.
                int slots = game.asnwers.Count(a => !a.skip);
                Assert.Equal(slots, Lines(r).Count(l => l == "good"));
                Assert.True(game.asnwers.All(a => a.skip || a.gameObject.activeSelf));
                Assert.Equal(new[] { "End Game Good", "[die] 1" }, Lines(r).TakeLast(2));
            }
        }

        static string[] Lines(Run r)
        {
            return r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }
    }
}
