/*
 * Plays ChairCalculation through the Run driver until the run ends. Each pass picks a chair whose
 * number is still hidden, reads its value, and answers with the key whose name comes from the
 * matching child of the chair's number. A HashSet of two flags allows one wrong try for a digit
 * chair and one for a sign chair, so lives drop to 2 and then to 1. The end checks three
 * questions, six goods and the closing lines.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class ChairCalculationTest
    {
        [Fact]
        public void AChairAndTheKeyOfItsValueScoreAWrongKeyCostsALifeAndAllQuestionsWin()
        {
            Run r = new Run("ChairCalculation", 1);
            ChairCalculationGameManager game = Run.Game<ChairCalculationGameManager>("Game");
            HashSet<bool> wrong = new HashSet<bool>();
            while (!r.Ended)
            {
                // A chair counts as open only while its number object is inactive, and answering
                // shows the number, so the search moves on to the next chair.
                ChairButtonController chair = game.buttons.FirstOrDefault(b => b.chair && b.gameObject.activeInHierarchy && !b.number.gameObject.activeSelf);
                if (chair == null)
                {
                    // No chair is open yet, so time passes until the next question is laid out.
                    r.Do("wait 4");
                    continue;
                }
                int value = chair.GetComponent<ChairSign>().number;
                string key = "Key" + chair.number.children[value].name;
                bool sign = value >= 10;
                // Once for a digit, once for a sign: a wrong key; for a sign, the digit key 0 (minus) or 1 (plus).
                if (wrong.Add(sign))
                {
                    // On a wrong try the key is clicked before the chair. For a digit chair the
                    // wrong key is Key5, or Key6 when Key5 is the right one.
                    r.Do("click " + (sign ? "Key" + value % 10 : key == "Key5" ? "Key6" : "Key5"), "click " + chair.name);
                    // The life count follows the set's size: the first wrong try leaves 2 lives
                    // and the second leaves 1.
                    Assert.EndsWith("Bad\n[life] " + (3 - wrong.Count), r.Output.Trim());
                }
                r.Do("click " + chair.name, "click " + key);
                Assert.EndsWith("Good", r.Output.Trim());
                Assert.True(chair.number.gameObject.activeSelf);
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(3, game.asked);
            Assert.Equal(2, wrong.Count);
            // Six goods come from the right answers to the three questions.
            Assert.Equal(6, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End game good", "[die] 1" }, lines.TakeLast(2));
        }
    }
}
