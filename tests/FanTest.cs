/*
 * Plays Fan at level 1 by launching the animal along a path whose handles are dragged. The first
 * launch misses hays and asks for a restart. After handle 2 is moved twice, the level is done. On
 * the next level, the unchanged path meets an enemy and costs a life. Moving both handles then
 * wins the game.
 */
using System.Linq;
using EduUtils.GameUtil;
using Xunit;

namespace Tests
{
    public class FanTest
    {
        [Fact]
        public void PathThroughTheHaysWinsAndAnEnemyCostsALife()
        {
            Run r = new Run("Fan", 1);
            r.Do("click AnimalButton", "wait 8.5");
            Assert.EndsWith("Not collected all hays!!!....Restart?", r.Output.Trim());
            // Missing hays restarts the level without taking a life.
            Assert.Equal(3, Run.Game<LifeHUD>("Lives").lifes);

            r.Do("click ReloadButton", "wait 1.5", "down Handle2", "move 9 2", "up");
            // The drag shows up in the path's second intermediate point and in the line being
            // redrawn with 301 positions.
            Assert.Equal(6, Run.Game<PathLineCreator>("PathLine").IntermediateObject[1].position.x);
            Assert.Equal(301, Run.Game<PathLineCreator>("PathLine").pathRenderer.positionCount);
            r.Do("down Handle2", "move 2 2", "up", "click AnimalButton", "wait 8.5");
            Assert.EndsWith("Level done!", r.Output.Trim());

            // This launch reuses the path left by the earlier drags.
            r.Do("wait 1.5", "click AnimalButton", "wait 8.5");
            Assert.Contains("Take life!", r.Output);
            Assert.Equal(2, Run.Game<LifeHUD>("Lives").lifes);
            r.Do("click ReloadButton", "wait 1.5", "down Handle1", "move -2 2", "up", "down Handle2", "move 2 2", "up",
                "click AnimalButton", "wait 8.5");
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(new[] { "END GAME GOOD!", "[die] 1", "Level done!" }, lines.TakeLast(3));
            Assert.True(r.Ended);
        }
    }
}
