/*
 * Plays CityDistance at level 1. Each round the test waits for a question, checks that the target
 * city is the shown city's near or far neighbour, and clicks it. In the first round it also tries
 * another city, which costs a life.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class CityDistanceTest
    {
        [Fact]
        public void RightCityGoesOnWrongOneCostsALifeAndAllQuestionsWin()
        {
            Run r = new Run("CityDistance", 1);
            CityDistanceGameManager game = Run.Game<CityDistanceGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                r.Do("wait 1.1");
                CityDistanceCity from = game.citys[game.city.CurrentChildIndex];
                // Question text index 0 asks for the nearer city, and any other index asks for the
                // farther one.
                Assert.Equal(game.textQuestion.CurrentChildIndex == 0 ? from.OrasAproape : from.OrasDeparte, game.cityToClick);
                if (round == 1)
                {
                    // This city is neither the shown city nor the target, so clicking it must be
                    // wrong.
                    CityDistanceCity wrong = game.citys.First(c => c != from && c != game.cityToClick);
                    r.Do("click " + from.name, "click " + wrong.name);
                    Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                }
                // The wait gives the game time to set up the next round before the next pass reads
                // its fields.
                r.Do("click " + game.cityToClick.name, "wait 1.5");
            }
            string[] lines = r.Output.Trim().Split('\n');
            Assert.Equal(3, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
        }
    }
}
