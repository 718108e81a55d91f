/*
 * Plays FormCompareFraction at level 1. Each round reads the comparison sign and how many parts of
 * the left shape are filled, clicks that many pieces R1 onward, and checks. Round 1 picks a count
 * that breaks the sign, and later rounds pick a count that keeps it.
 */
using System.Linq;
using EduUtils.ElevUtils;
using Xunit;

namespace Tests
{
    public class FormCompareFractionTest
    {
        [Fact]
        public void PiecesThatFitTheSignAreGoodOthersCostALifeAndTheGameEnds()
        {
            Run r = new Run("FormCompareFraction", 1);
            FormCompareFractionGameManager game = Run.Game<FormCompareFractionGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                int sign = Run.Get<int>(game, "semnIndex");
                int filled = game.numaratorCompletedForm;
                // sign 0 ">", 1 "<", 2 "="
                int pieces = round == 1 ? (sign == 2 ? filled + 1 : filled) : (sign == 0 ? filled - 1 : sign == 1 ? filled + 1 : filled);
                r.Do(Enumerable.Range(1, pieces).Select(i => "click R" + i).ToArray());
                // The number of pieces clicked becomes the count on the right shape.
                Assert.Equal(pieces, game.numaratorToCompleteForm);
                r.Do("click Check");
                Assert.EndsWith(round == 1 ? "Bad\n[life] 2" : "Good", r.Output.Trim());
                r.Do("wait 2");
            }
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, r.Output.Trim().Split('\n').TakeLast(2));
        }
    }
}
