/*
 * Plays FormsMath at level 1. It opens each editable shape and fills each of its digit slots (one
 * or two) with the asked digit. Only while no "Bad" has appeared does a slot first get a wrong
 * digit, so exactly one life is lost. Each slot, and then each shape, must be locked once it is
 * filled.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class FormsMathTest
    {
        [Fact]
        public void EachShapesDigitsScoreAWrongDigitCostsALifeAndAllShapesWin()
        {
            Run r = new Run("FormsMath", 1);
            FormsMathGameManager game = Run.Game<FormsMathGameManager>("Game");
            int slots = 0;
            foreach (FormsMathForm form in game.allForm.Where(f => f.canBeEdit))
            {
                r.Do("click " + form.name);
                FormsMathFormNumber n = form.numberScript;
                foreach (FormsMathFormNumberHover slot in n.oneDigit ? new[] { n.oneDigitHover } : n.twoDigitHover)
                {
                    r.Do("click " + slot.name);
                    // Once "Bad" is in the output it stays there, so only the first slot gets a
                    // wrong try.
                    if (!r.Output.Contains("Bad"))
                    {
                        // (asked + 1) % 10 is always a different digit. For example, 9 gives 0.
                        r.Do("click Button" + (slot.askedNumber + 1) % 10);
                        Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                    }
                    r.Do("click Button" + slot.askedNumber);
                    Assert.False(slot.canBeEdit);
                    slots++;
                }
                Assert.False(form.canBeEdit);
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            // Each filled slot adds one Good line.
            Assert.Equal(slots, lines.Count(l => l == "Good"));
            Assert.All(game.allForm, f => Assert.False(f.canBeEdit));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
        }
    }
}
