using System.Linq;
using Xunit;

namespace Tests
{
    public class RocketRollTest
    {
        [Fact]
        public void AFastHitCostsALifeAndTheFlagOfEachLevelWins()
        {
            Run r = new Run("RocketRoll", 1);
            RocketRollGame game = Run.Game<RocketRollGame>("Game");
            // Flying hard into the rock (aiming past it): a crash, and the level comes again.
            r.Do("move 1 6", "down", "wait 2", "up", "wait 3");
            Assert.Contains("Take life!", r.Output);
            Assert.Equal(2, game.lifeHud.lifes);
            // After the crash the fuel is full again.
            Assert.Equal(100, game.RocketRoll.FuelPrecentageNumber.currentNumber);
            // Level 1: straight to the flag.
            r.Do("move Flag", "down", "wait 3", "up", "wait 2");
            // The level end is followed by a fade.
            Assert.Contains("LEVEL DONE!\nFade", r.Output);
            // Levels count from 0, so 1 is the second level.
            Assert.Equal(1, game.currentLevelIndex);
            // Level 2: up first, then over the wall to the flag.
            r.Do("move 6 3", "down", "wait 2", "move Flag", "wait 4");
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            // Only the first crash took a life; two levels done end the game.
            Assert.Equal(1, lines.Count(l => l == "Take life!"));
            Assert.Equal(2, lines.Count(l => l == "LEVEL DONE!"));
            Assert.Equal(new[] { "LEVEL DONE!", "END GAME GOOD!", "[die] 1" }, lines.TakeLast(3));
            Assert.True(r.Ended);

            // Flown up off the screen until the fuel runs out: the rocket is lost, and with it a life.
            r = new Run("RocketRoll", 1).Do("move -6 0", "down", "wait 3.5", "move -6 12", "wait 2");
            Assert.Contains("No more fuel!", r.Output);
            // Losing the rocket costs one life, like a crash.
            Assert.Equal(2, Run.Game<RocketRollGame>("Game").lifeHud.lifes);
        }
    }
}
