/*
 * Plays seeded RomanNumber rounds through Run: each round finds the button whose number equals the
 * numeral shown and clicks it, after one wrong click in round one, then checks for three Good
 * lines and the winning end.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class RomanNumberTest
    {
        [Fact]
        public void RightNumberScoresWrongOneCostsALifeAndAllNumeralsWin()
        {
            Run r = new Run("RomanNumber", 1);
            RomanNumberGameManager game = Run.Game<RomanNumberGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(round, game.asked);
                Assert.Equal(game.goodNumber - 1, game.romanNumbers.CurrentChildIndex);
                int right = System.Array.FindIndex(game.buttonsNumber, b => b.buttonNumber == game.goodNumber);
                if (round == 1)
                {
                    // Button1 is wrong unless it is the right one (right == 0), in which case
                    // Button2 is clicked instead.
                    r.Do("click Button" + (right == 0 ? 2 : 1));
                    Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                }
                // Button names count from 1 and FindIndex from 0, so right 2 clicks Button3.
                r.Do("click Button" + (right + 1), "wait 5");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Equal(3, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.Where(l => l.Length > 0).TakeLast(2));
            Assert.True(r.Ended);
        }
    }
}
