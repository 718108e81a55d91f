/*
 * Plays AnimaleWeight to a win: each round it clicks the label whose unit fits the animal, and in
 * the first round it first clicks a wrong label to check that a life is lost and that label falls
 * away.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class AnimaleWeightTest
    {
        [Fact]
        public void TheUnitThatFitsTheAnimalScoresAWrongOneCostsALifeAndAllAnimalsWin()
        {
            Run r = new Run("AnimaleWeight", 1);
            AnimaleWeightGameManager game = Run.Game<AnimaleWeightGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                r.Do("wait 2");
                Assert.Equal(round, game.asked);
                AnimaleWeightAnimal animal = game.animal.GetCurrentSavedComponent<AnimaleWeightAnimal>();
                // The animal's flags pick the label child index: g gives 0, kg gives 1, and
                // neither gives 2.
                int unit = animal.g ? 0 : animal.kg ? 1 : 2;
                AnimalWeightLabel right = game.labels.Single(l => l.text.CurrentChildIndex == unit);
                if (round == 1)
                {
                    AnimalWeightLabel wrong = game.labels.First(l => l != right);
                    r.Do("click " + wrong.name);
                    Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                    r.Do("wait 1");
                    Assert.True(wrong.transform.position.y < -7);
                }
                r.Do("click " + right.name, "wait 4");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            // One Good line per round, so this count holds only while toAsk is 3.
            Assert.Equal(3, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
            Assert.True(r.Ended);
        }
    }
}
