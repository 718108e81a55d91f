/*
 * Plays Horse at level 1, a column addition with three two-digit addends and a two-digit sum
 * spread over eight boxes. The test reads the expected digits, types the addends in another order
 * with a wrong units digit in the sum, and checks. It then fixes only that one digit, which wins.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class HorseTest
    {
        /// <summary>
        /// The box order matches the digit indices: tens and then units of each addend, then the
        /// sum's tens and units.
        /// </summary>
        static readonly string[] Boxes = { "Tens1", "Units1", "Tens2", "Units2", "Tens3", "Units3", "SumTens", "SumUnits" };

        [Fact]
        public void WrongSumCostsALifeAndMarksOnlyItThenTheRightSumWins()
        {
            Run r = new Run("Horse", 1);
            HorseGameManager game = Run.Game<HorseGameManager>("Game");
            int[] digits = game.asnwers.Select(a => a.currentNumber).ToArray();
            // Digits 6 and 7 hold the sum, so for example 5 and 7 give 57.
            Assert.Equal(game.question.finalNumber, digits[6] * 10 + digits[7]);
            // The addends in another order (second, first, third) and a wrong units digit of the sum.
            int[] typed = { digits[2], digits[3], digits[0], digits[1], digits[4], digits[5], digits[6], (digits[7] + 1) % 10 };
            for (int i = 0; i < Boxes.Length; i++)
            {
                r.Do("click " + Boxes[i], "click Key" + typed[i]);
            }
            r.Do("click Check");
            Assert.EndsWith("[life] 2\n[sound] bad", r.Output.Trim());
            // Only the two sum boxes are marked, so addends typed in another order are accepted.
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 1, 1 }, game.hovers.Select(h => h.sequence.CurrentChildIndex));
            Assert.False(r.Ended);

            r.Do("click SumUnits", "click Key" + digits[7], "click Check");
            Assert.EndsWith("End Game Good\n[die] 1", r.Output.Trim());
            Assert.True(r.Ended);
        }
    }
}
