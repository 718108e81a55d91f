using System.Linq;
using Xunit;

namespace Tests
{
    public class FlyingBirdTest
    {
        [Fact]
        public void WingsAreCollectedACloudCostsALifeAndPassingTheEndWins()
        {
            Run r = new Run("FlyingBird", 1);
            FlyingBirdGame game = Run.Game<FlyingBirdGame>("Game");
            // Launch; the first wing is collected on the way.
            r.Do("click Bird", "wait 1");
            Assert.Contains("Collect lift arrow", r.Output);
            Assert.True(game.liftArrows[0].activeSelf);
            // A late flap: into the lightning cloud.
            r.Do("click Bird", "wait 0.3");
            Assert.EndsWith("take life!\n[sound] bad\n[life] 2", r.Output.Trim());
            // After the cloud hit, the first wing is hidden.
            Assert.False(game.liftArrows[0].activeSelf);
            // A flap with the next wing, then cannon cloud, rocket ride and the end.
            r.Do("wait 0.67", "click Bird", "wait 12");
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            // Across the whole flight only this one cloud costs a life.
            Assert.Equal(1, lines.Count(l => l == "take life!"));
            Assert.Contains("[sound] rocketFly", lines);
            Assert.Equal("[die] 1", lines.Last());
            Assert.True(game.done);
            Assert.True(r.Ended);
        }
    }
}
