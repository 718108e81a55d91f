/*
 * Plays Orange at level 1. Each round checks the sum and types its digits from the units up, and
 * each digit must answer good. Round 1 first presses a wrong units digit twice, and that costs
 * only one life.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class OrangeTest
    {
        [Fact]
        public void RightDigitsMoveOnAWrongOneCostsALifeAndTwoSumsWin()
        {
            Run r = new Run("Orange", 1);
            OrangeGameManager game = Run.Game<OrangeGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(round, game.asked);
                int sum = game.question1.number1 + game.question1.number2;
                Assert.Equal(sum, game.question1.finalNumber);
                // Reversing puts the units first, so 152 becomes "251".
                string digits = new string(sum.ToString().Reverse().ToArray());
                if (round == 1)
                {
                    // (d + 1) % 10 always differs from d. For example, 9 gives 0.
                    int wrong = (digits[0] - '0' + 1) % 10;
                    r.Do("click Key" + wrong, "click Key" + wrong);
                    Assert.EndsWith("bad\n[life] 2", r.Output.Trim());
                    Assert.Equal(1, game.hovers[0].CurrentChildIndex);
                }
                foreach (char d in digits)
                {
                    r.Do("click Key" + d);
                    Assert.EndsWith("good", r.Output.Trim());
                }
                r.Do("wait 4");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).ToArray();
            // The wrong key is pressed twice, yet only one bad line appears in the whole run.
            Assert.Equal(1, lines.Count(l => l == "bad"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.Where(l => l.Length > 0).TakeLast(2));
            Assert.True(r.Ended);
        }
    }
}
