/*
 * Plays seeded Shop rounds by paying the price in completedLabel with lei notes and bani coins,
 * after one wrong payment and a Reload in round one, then checks for three Good lines and the
 * winning end.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class ShopTest
    {
        /// <summary>
        /// Largest first and ending in 1, so Pay reaches any amount exactly.
        /// </summary>
        static readonly int[] Lei = { 500, 200, 100, 50, 10, 5, 1 };
        static readonly int[] Bani = { 50, 10, 5, 1 };

        // Clicks the notes and coins that make up amount, largest first.
        static void Pay(Run r, string kind, int[] values, int amount)
        {
            foreach (int v in values)
            {
                // amount is the method's own copy; for example, 37 lei clicks Lei10 three times,
                // Lei5, then Lei1 twice, and 0 clicks nothing.
                for (; amount >= v; amount -= v)
                {
                    r.Do("click " + kind + v);
                }
            }
        }

        [Fact]
        public void ExactPriceIsGoodAnotherSumCostsALifeAndThreeToysWin()
        {
            Run r = new Run("Shop", 1);
            ShopGameManager game = Run.Game<ShopGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(round, game.asked);
                if (round == 1)
                {
                    // The coin clicked is 5 when the price's bani is 1, and 1 otherwise, so it
                    // never equals the bani part and Check must fail.
                    r.Do("click Bani" + (game.completedLabel.bani == 1 ? 5 : 1), "click Check");
                    Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                    r.Do("click Reload");
                    Assert.Equal(0, game.toCompleteLabel.bani);
                }
                Pay(r, "Lei", Lei, game.completedLabel.lei);
                Pay(r, "Bani", Bani, game.completedLabel.bani);
                Assert.Equal(game.completedLabel.lei, game.toCompleteLabel.lei);
                r.Do("click Check", "wait 3");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Equal(3, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.Where(l => l.Length > 0).TakeLast(2));
            Assert.True(r.Ended);
        }
    }
}
