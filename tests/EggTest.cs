/*
 * Plays Egg at level 1. Each round shows labelNumber groups of eggNumberToClick eggs, and the
 * player must select eggNumberToClick of them before pressing Check. Round 2 selects one egg too
 * many, which costs a life, and the game still moves on to the next question. The other rounds end
 * with the good sound.
 */
using System.Linq;
using EduUtils.ElevUtils;
using Xunit;

namespace Tests
{
    public class EggTest
    {
        [Fact]
        public void SelectingThePartOfTheEggsScoresAnyOtherCountCostsALifeAndAllQuestionsEnd()
        {
            Run r = new Run("Egg", 1);
            EggGameManager game = Run.Game<EggGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(round, game.asked);
                EggGrass[] eggs = game.eggsGrass.Where(e => e.egg.gameObject.activeSelf).ToArray();
                Assert.Equal(eggs.Length, game.labelNumber * game.eggNumberToClick);
                int select = round == 2 ? game.eggNumberToClick + 1 : game.eggNumberToClick;
                // Clicking the first egg twice selects it and then deselects it. The count check
                // below shows that this leaves no extra egg in the selection.
                r.Do("click " + eggs[0].name, "click " + eggs[0].name);
                foreach (EggGrass egg in eggs.Take(select))
                {
                    r.Do("click " + egg.name);
                }
                // The selection list grows by one for each egg clicked once.
                Assert.Equal(select, game.eggsClickList.Count);
                r.Do("click Check");
                Assert.EndsWith(round == 2 ? "Bad\n[life] 2" : "[sound] good", r.Output.Trim());
                r.Do("wait 3");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(2, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
        }
    }
}
