/*
 * Plays Gift at level 1. Each round the good number is the product of the question's two terms,
 * and exactly one card carries it. Round 1 clicks another card first, which costs a life. The end
 * checks three goods.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class GiftTest
    {
        [Fact]
        public void TheCardWithTheProductScoresAWrongOneCostsALifeAndAllQuestionsWin()
        {
            Run r = new Run("Gift", 1);
            GiftGameManager game = Run.Game<GiftGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(round, game.asked);
                Assert.Equal(game.question.terms[0].number * game.question.terms[1].number, game.goodNumber);
                // Single fails the test if no card, or more than one card, holds the product.
                GiftTypeNumber right = game.answersNumber.Single(c => c.number == game.goodNumber);
                if (round == 1)
                {
                    r.Do("click " + game.answersNumber.First(c => c != right).name);
                    Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                }
                r.Do("click " + right.name, "wait 3");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(3, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
        }
    }
}
