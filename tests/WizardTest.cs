using System.Linq;
using Xunit;

namespace Tests
{
    public class WizardTest
    {
        static string[] Shoot(string x, string y)
        {
            return new[] { "move " + x + " " + y, "down", "wait 0.1", "up", "wait 3" };
        }

        [Fact]
        public void VolleysClearEveryRoundAndWin()
        {
            Run r = new Run("Wizard", 1).Do("wait 1", "move 0 -4.5", "down", "wait 0.1", "up", "wait 1");
            MonsterGameManager game = Run.Game<MonsterGameManager>("Game");
            Assert.False(game.wizard.launched);
            Assert.Single(game.AllEnemies);
            Assert.DoesNotContain("pop", r.Output);

            r.Do(Shoot("-1", "2.8"));
            Assert.Equal(2, r.Output.Split('\n').Count(l => l == "[sound] pop"));
            Assert.Equal("Agresive(Clone)", game.AllEnemies.Single().name);
            Assert.Equal(30, game.wizard.currentLife);

            r.Do(Shoot("1", "2.8")).Do(Shoot("-3", "2.8")).Do(Shoot("3", "1.6"));
            Assert.EndsWith("END GAME GOOD!\n[die] 1", r.Output.Trim());
            Assert.True(r.Ended);
        }
    }
}
