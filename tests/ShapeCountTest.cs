/*
 * Plays seeded ShapeCount rounds: the answer is the number of children under the current picture,
 * and its button is clicked after one wrong click in round one; each right click must print Good
 * before the winning end.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class ShapeCountTest
    {
        [Fact]
        public void NumberOfShapesIsGoodAnotherCostsALifeAndAllPicturesWin()
        {
            Run r = new Run("ShapeCount", 1);
            ShapeCountGameManager game = Run.Game<ShapeCountGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                int count = game.shapeSequence.CurrentChild.transform.childCount;
                int right = System.Array.FindIndex(game.numberButtons, b => b.number == count);
                if (round == 1)
                {
                    r.Do("click Button" + (right == 0 ? 2 : 1));
                    Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                }
                // Button names are 1-based, so index right maps to Button(right + 1).
                r.Do("click Button" + (right + 1));
                Assert.EndsWith("Good", r.Output.Trim());
                r.Do("wait 3");
            }
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, r.Output.Trim().Split('\n').TakeLast(2));
        }
    }
}
