/*
 * Plays seeded TicketNumber rounds by clicking tickets in the order the arrow shows, after one
 * out-of-order click in round one, and checks that a ticket numbered 0 hides one digit object and
 * shows the other.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class TicketNumberTest
    {
        [Fact]
        public void TicketsInTheArrowsOrderScoreOneOutOfOrderCostsALifeAndAllRoundsWin()
        {
            Run r = new Run("TicketNumber", 1);
            TicketNumberGameManager game = Run.Game<TicketNumberGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(round, game.asked);
                // The tickets are sorted ascending by number; arrow child 1 turns the order
                // descending.
                var order = game.tickets.OrderBy(t => t.ticketNumber).ToList();
                if (game.arrow.CurrentChildIndex == 1)
                {
                    order.Reverse();
                }
                // With seed 1 the arrow shows child 0 (ascending) in round one and child 1
                // (descending) afterwards.
                Assert.Equal(round == 1 ? 0 : 1, game.arrow.CurrentChildIndex);
                if (round == 1)
                {
                    // The third ticket clicked first is out of order in either direction.
                    r.Do("click " + order[2].name);
                    Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                }
                for (int i = 0; i < order.Count; i++)
                {
                    r.Do("click " + order[i].name);
                    Assert.EndsWith("Good", r.Output.Trim());
                }
                r.Do("wait 3");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(6, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
            Assert.True(r.Ended);
        }

        [Fact]
        public void ATicketNumberedZeroShowsItsLastDigit()
        {
            // Seed 35 gives exactly one ticket numbered 0, as Single requires.
            new Run("TicketNumber", 35);
            TrainTicketPrefabScript zero = Run.Game<TicketNumberGameManager>("Game").tickets.Single(t => t.ticketNumber == 0);
            Assert.False(zero.numbers[0].gameObject.activeSelf);
            Assert.True(zero.numbers[1].gameObject.activeSelf);
        }
    }
}
