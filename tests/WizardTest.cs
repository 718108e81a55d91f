using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WizardTest
    {
        static string[] Shoot(string x, string y)
        {
            // Button held 0.1 s, then 3 s for the volley to settle before the next shot or check.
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
            // Only whole lines equal to "[sound] pop" count, so other text containing pop is
            // ignored.
            Assert.Equal(3, r.Output.Split('\n').Count(l => l == "[sound] pop"));
            Assert.Equal(20, game.AllEnemies[0].currentHp);
            Assert.Equal(30, game.wizard.currentLife);

            // A volley bouncing among four monsters: past 10 hits the combo shows; bonus points 15, 18, 20 give 1 and
            // 2 projectiles and 10 life (an arrow took 10).
            r.Do(Shoot("1", "2.8")).Do(Shoot("-3.25", "1")).Do("wait 5");
            Assert.True(game.ComboCounterSequence.gameObject.activeSelf);
            Assert.Equal(14, game.ComboCounterSequence.currentNumber);
            Assert.Equal(3, game.currentBonus);
            Assert.Equal(6, game.ProjectileCountSequence.currentNumber);
            Assert.Equal(30, game.wizard.currentLife);

            r.Do(Shoot("3", "1.6"));
            // Trim drops the trailing newline so EndsWith can match the last printed line.
            Assert.EndsWith("END GAME GOOD!\n[die] 1", r.Output.Trim());
            Assert.True(r.Ended);

            // Aimed only at the lowest monster, the last two reach the wizard and take his last life: the game is lost.
            r = new Run("Wizard", 1).Do("wait 1");
            foreach (string[] at in new[] { new[] { "-1", "2.8" }, new[] { "-1", "1.6" }, new[] { "1", "1.6" },
                new[] { "1", "0.4" }, new[] { "1", "-0.8" }, new[] { "-3", "-0.8" } })
            {
                // The extra wait gives each volley 6 s in all before the next shot.
                r.Do(Shoot(at[0], at[1])).Do("wait 3");
            }
            Assert.Equal(0, Run.Game<MonsterGameManager>("Game").wizard.CurrentLife.currentNumber);
            Assert.EndsWith("END GAME BAD!\n[die] 0", r.Output.Trim());

            // Aimed at the right wall, the trace bounces off it on to the top wall.
            r = new Run("Wizard", 1).Do("wait 1", "move 3 0", "down", "wait 0.1");
            List<Vector3> trace = Run.Get<List<Vector3>>(Run.Game<ProjectileTracer>("Tracer"), "Points");
            // The last argument compares to 2 decimal places, as float positions are not exact.
            Assert.Equal(4, trace[1].x, 2);
            Assert.Equal(5, trace[2].y, 2);
        }
    }
}
