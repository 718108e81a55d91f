/*
 * Plays FormFraction at level 1. Each round checks that the shape's filled pieces match the asked
 * numerator, types the numerator and denominator with keys, and presses Check. Round 1 types a
 * numerator one too high, which costs a life.
 */
using System.Linq;
using EduUtils.ElevUtils;
using Xunit;

namespace Tests
{
    public class FormFractionTest
    {
        [Fact]
        public void RightFractionIsGoodWrongOneCostsALifeAndTheGameEnds()
        {
            Run r = new Run("FormFraction", 1);
            FormFractionGameManager game = Run.Game<FormFractionGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(game.numaratorAskedForm, game.form.GetCurrentSavedComponent<FormFractionForm>().formPiece.Count(p => p.CurrentChildIndex == 1));
                // For example, with an asked numerator of 2, round 1 types 3 and later rounds type
                // 2.
                int numerator = game.numaratorAskedForm + (round == 1 ? 1 : 0);
                string[] top = { "click Numerator", "click Key" + numerator };
                string[] bottom = { "click Denominator", "click Key" + game.numitorAskedForm };
                // each round begins with the slot the last one ended on
                r.Do((round % 2 == 1 ? top.Concat(bottom) : bottom.Concat(top)).ToArray()).Do("click Check");
                // The wrong numerator is stored as typed before Check judges it.
                Assert.Equal(numerator, game.numarator.number);
                Assert.EndsWith(round == 1 ? "Bad\n[life] 2" : "Good\n[sound] good", r.Output.Trim());
                r.Do("wait 2.3");
            }
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, r.Output.Trim().Split('\n').TakeLast(2));
        }
    }
}
