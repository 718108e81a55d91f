/*
 * Plays NorthPole at level 1. Each round checks that the sum is number1 + number2, then clicks its
 * digits from the units up. Round 1 starts with a wrong units digit, which costs a life and marks
 * the first hover.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class NorthPoleTest
    {
        [Fact]
        public void RightDigitsFromTheUnitsWinAndAWrongDigitCostsALife()
        {
            Run r = new Run("NorthPole", 1);
            NorthPoleGameManager game = Run.Game<NorthPoleGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(round, game.asked);
                int sum = game.question1.finalNumber;
                Assert.Equal(game.question1.number1 + game.question1.number2, sum);
                if (round == 1)
                {
                    // (sum + 1) % 10 is never the sum's units digit. For example, 47 gives 8.
                    r.Do("click Button" + (sum + 1) % 10);
                    Assert.EndsWith("bad\n[life] 2", r.Output.Trim());
                    Assert.Equal(1, game.hovers[0].CurrentChildIndex);
                }
                // The digits go units first, so 47 clicks 7 and then 4.
                for (int n = sum; n > 0; n /= 10)
                {
                    r.Do("click Button" + n % 10);
                }
                r.Do("wait 3");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            // Only the first round's wrong digit produces a "bad" line.
            Assert.Equal(1, lines.Count(l => l == "bad"));
            Assert.True(lines.Count(l => l == "good") >= 2 * game.toAsk);
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
            Assert.True(r.Ended);
        }
    }
}
