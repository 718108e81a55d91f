using System.Linq;
using EduUtils.Visual;
using Xunit;

namespace Tests
{
    public class TrainValleyTest
    {
        [Fact]
        public void RailsBuiltForCoinsCarryTrainsToTheirStationsUntilTheLastLevel()
        {
            Run r = new Run("TrainValley", 1);
            r.Do("wait 1", "click RailButton", "click Cell1-1", "click Cell0-3");
            Assert.Equal(80, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            // the wrong rail goes back for half its price; the rock costs 15
            r.Do("click ExcavatorButton", "click Cell0-3", "click ExcavatorButton", "click RailButton");
            Assert.Equal(85, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            r.Do("click Cell1-2", "click Cell1-3", "click Cell1-4", "click Cell1-5", "click Cell1-6");
            Assert.Equal(30, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            Assert.Equal(0, Run.Game<TrainCell>("Cell0-3").CurrentChildIndex);
            Assert.Equal(1, Run.Game<TrainCell>("Cell1-4").CurrentChildIndex);

            r.Do("wait 1.2", "click Button", "wait 5");
            Assert.Equal(1, Run.Game<TrainValleyLevelManager>("Level1(Clone)").processedTrains);
            Assert.Equal(50, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            r.Do("wait 19");
            Assert.Contains("END LEVEL GOOD!", r.Output);
            Assert.NotNull(Run.Game<TrainValleyLevelManager>("Level2(Clone)"));

            // level 2: the tree is built over, the train starts by itself
            r.Do("click RailButton", "click Cell2-2", "click Cell2-3", "click Cell2-4", "click Cell2-5", "wait 10");
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(new[] { "END LEVEL GOOD!", "END GAME GOOD!", "[die] 1" }, lines.TakeLast(3));
            Assert.True(r.Ended);
        }
    }
}
