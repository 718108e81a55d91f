/*
 * Plays FormSide at level 1. Each round works out the shape's number of sides, finds the box
 * holding that number, and clicks it. Round 1 clicks a different box first, which costs a life.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class FormSideTest
    {
        [Fact]
        public void BoxWithTheShapesSidesIsGoodAnotherCostsALifeAndAllShapesWin()
        {
            Run r = new Run("FormSide", 1);
            FormSideGameManager game = Run.Game<FormSideGameManager>("Game");
            r.Do("wait 1");
            for (int round = 1; round <= game.toAsk; round++)
            {
                // The side count is the sequence index plus 3, so index 0 means three sides.
                Assert.Equal(game.form.sideNumberSequence.CurrentChildIndex + 3, game.form.sideNumber);
                int right = System.Array.FindIndex(game.boxes, b => b.sideNumber == game.form.sideNumber);
                if (round == 1)
                {
                    // This clicks Box1, or Box2 when the right box is the first one.
                    r.Do("click Box" + (right == 0 ? 2 : 1));
                    Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                }
                r.Do("click Box" + (right + 1));
                Assert.EndsWith("Good", r.Output.Trim());
                r.Do("wait 4");
                // After a round the shape's scale is back to 1, except after the last round, when
                // it is 0.4.
                Assert.Equal(round < game.toAsk ? 1f : 0.4f, game.form.transform.localScale.x, 3);
            }
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, r.Output.Trim().Split('\n').TakeLast(2));
        }
    }
}
