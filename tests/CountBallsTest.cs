/*
 * Plays CountBalls at level 1. Each round shows its frames one after another. For each frame the
 * test counts the active balls and clicks the button with that count. Only the first frame of the
 * first round gets a wrong number first, which costs a life. The end checks four goods and that
 * the game has ended.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class CountBallsTest
    {
        [Fact]
        public void TheNumberOfBallsInTheFrameScoresAWrongOneCostsALifeAndAllFramesWin()
        {
            Run r = new Run("CountBalls", 1);
            CountBallsGameManager game = Run.Game<CountBallsGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                // The first round appears after 3 seconds, and each later round needs 8.
                r.Do(round == 1 ? "wait 3" : "wait 8");
                Assert.Equal(round, game.asked);
                for (int frame = 0; frame < game.frames.Length; frame++)
                {
                    Assert.Equal(frame, game.currentFrame);
                    int balls = game.ballSets[frame].balls.Count(b => b.activeSelf);
                    if (round == 1 && frame == 0)
                    {
                        // For counts from 1 to 5, balls % 5 + 1 is never the count itself. For
                        // example, 3 gives 4 and 5 gives 1.
                        r.Do("click Button" + (balls % 5 + 1));
                        Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                    }
                    r.Do("click Button" + balls);
                    Assert.EndsWith("Good", r.Output.Trim());
                }
            }
            // This wait lets the game finish after the last frame is answered.
            r.Do("wait 2");
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(4, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
            Assert.True(r.Ended);
        }
    }
}
