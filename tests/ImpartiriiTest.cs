/*
 * Starts Impartirii with 3 where the other tests pass 1, and works on the first entry of the
 * game's levels. Each round reads a two-digit dividend and a divisor, works out the quotient by
 * integer division, and types its digits. Round 1 erases the last digit, types a wrong one,
 * checks, and then restores the right digit.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class ImpartiriiTest
    {
        [Fact]
        public void RightQuotientGoesOnWrongDigitCostsALifeAndAllDivisionsWin()
        {
            Run r = new Run("Impartirii", 3);
            ImpartiriiGameManager game = Run.Game<ImpartiriiGameManager>("Game");
            ImpartiriiLevels level = game.levels[0];
            for (int round = 1; round <= game.toAsk; round++)
            {
                int dividend = level.questionNumbersTerm1[0].currentNumber * 10 + level.questionNumbersTerm1[1].currentNumber;
                // For example, a dividend of 84 and a divisor of 4 give "21", typed as Key2 and
                // then Key1.
                string quotient = (dividend / level.questionNumbersTerm2.currentNumber).ToString();
                Assert.Equal(quotient, string.Join("", game.correctAnswersIndex));
                int last = quotient[quotient.Length - 1] - '0';
                r.Do(quotient.Select(d => "click Key" + d).ToArray());
                if (round == 1)
                {
                    // last % 9 + 1 is never last: 0 gives 1, 8 gives 9 and 9 gives 1.
                    r.Do("click Eraser", "click Key" + (last % 9 + 1), "click Check");
                    Assert.EndsWith("[sound] bad\n[life] 2", r.Output.Trim());
                    // The bad marker appears at the position of the quotient's last digit.
                    Assert.True(level.badHovers[quotient.Length - 1].activeSelf);
                    r.Do("click Eraser", "click Key" + last);
                }
                r.Do("click Check", "wait 3");
            }
            Assert.Equal(new[] { "End game good", "[die] 1" }, r.Output.Trim().Split('\n').TakeLast(2));
            Assert.True(r.Ended);
        }
    }
}
