/*
 * Plays Candy: the first slot must take the units digit of the product of the two question
 * numbers, a wrong digit costs a life, and answering every slot wins.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class CandyTest
    {
        [Fact]
        public void ProductDigitsFromTheUnitsScoreAWrongOneCostsALifeAndAllQuestionsWin()
        {
            Run r = new Run("Candy", 1);
            CandyGameManager game = Run.Game<CandyGameManager>("Game");
            int units = game.asnwers[0].number.CurrentChildIndex;
            // For example, 7 and 8 give 56, so the units slot expects 6.
            Assert.Equal(game.questionNumbers[0].currentNumber * game.questionNumbers[1].currentNumber % 10, units);
            r.Do("click Button" + (units + 1) % 10);
            Assert.EndsWith("bad\n[life] 2", r.Output.Trim());
            while (!r.Ended)
            {
                r.Do("click Button" + game.asnwers[game.currentAnswer].number.CurrentChildIndex, "wait 3");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(3, game.asked);
            // Nine good lines in all over the three questions.
            Assert.Equal(9, lines.Count(l => l == "good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
        }
    }
}
