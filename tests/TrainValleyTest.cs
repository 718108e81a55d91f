using System.Linq;
using EduUtils.Visual;
using UnityEngine;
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
            // Each rail costs 10 coins.
            Assert.Equal(80, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            // the wrong rail goes back for half its price; the rock costs 15
            r.Do("click ExcavatorButton", "click Cell0-3", "click ExcavatorButton", "click RailButton");
            // Half of a 10-coin rail comes back: 80 + 5 = 85.
            Assert.Equal(85, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            r.Do("click Cell1-2", "click Cell1-3", "click Cell1-4", "click Cell1-5", "click Cell1-6");
            // 55 spent: four rails at 10 and 15 for the rock.
            Assert.Equal(30, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            // The dug-up cell is back to child 0.
            Assert.Equal(0, Run.Game<TrainCell>("Cell0-3").CurrentChildIndex);
            Assert.Equal(1, Run.Game<TrainCell>("Cell1-4").CurrentChildIndex);

            r.Do("wait 1.2", "click Button", "wait 5");
            Assert.Equal(1, Run.Game<TrainValleyLevelManager>("Level1(Clone)").processedTrains);
            // One train at its station brings 20 coins: 30 to 50.
            Assert.Equal(50, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            // The level's other trains run during the wait, and the next level is loaded.
            r.Do("wait 19");
            Assert.Contains("END LEVEL GOOD!", r.Output);
            Assert.NotNull(Run.Game<TrainValleyLevelManager>("Level2(Clone)"));

            // level 2: the tree is built over, the train starts by itself
            r.Do("click RailButton", "click Cell2-2", "click Cell2-3", "click Cell2-4", "click Cell2-5", "wait 10");
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(new[] { "END LEVEL GOOD!", "END GAME GOOD!", "[die] 1" }, lines.TakeLast(3));
            Assert.True(r.Ended);
        }

        [Fact]
        public void CurvesAndJunctionsAreLaidAndATrainRunningLeftPausesOnItsActionButton()
        {
            // a curve takes its 2×2 cells (the rock under one goes), not those off the grid or of a station; the
            // excavator gives half back, and straights laid where the curve was stay
            Run r = new Run("TrainValley", 2);
            r.Do("wait 1", "click LeftDownButton", "click Cell0-3", "move Cell2-3", "click Cell2-3", "move Cell0-0", "click Cell0-0", "wait 0.1");
            // Only the first curve is charged; the clicks off the grid and on the station take
            // nothing.
            Assert.Equal(90, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            Assert.Equal(3, Run.Game<TrainCell>("Cell0-3").CurrentChildIndex);
            Assert.True(Run.Game<TrainCell>("Cell1-4").used && !Run.Game<TrainCell>("Cell1-4").hasObstacle);
            r.Do("click ExcavatorButton", "click Cell0-3", "click ExcavatorButton");
            // Digging the curve up gives back 5, half of its 10.
            Assert.Equal(95, Run.Game<ObjectSequenceNumberDisplay>("Coins").currentNumber);
            r.Do("click RailButton", "click Cell0-3", "click Cell1-4");
            // A straight rail again shows on Cell0-3.
            Assert.Equal(1, Run.Game<TrainCell>("Cell0-3").CurrentChildIndex);

            // a junction on the same cells: the grey arrow clicked becomes the way, the white one goes grey
            r.Do("click JunctionButton", "click Cell0-3", "click Arrow1");
            Shape junction = Run.Game<Shape>("Cell0-3/Junction");
            // lastTarget is the arrow clicked.
            Assert.Equal(junction.Arrows[1], junction.lastTarget);
            // The other arrow is greyed to half alpha.
            Assert.Equal(0.5f, junction.Arrows[0].GetComponent<SpriteRenderer>().color.a);

            // with seed 2 the first train leaves the right-hand station, running left through the junction
            r.Do("click RailButton", "click Cell1-1", "click Cell1-2", "click Cell1-5", "click Cell1-6");
            r.Do("wait 1", "click Button", "wait 2");
            Train train = Run.Game<Train>("Train(Clone)");
            // The train starts at Cell1-7, the right-hand station.
            Assert.Equal("Cell1-7", train.transform.parent.name);
            // ActionButton stops the train: its x holds for 2 s.
            r.Do("click ActionButton");
            float x = train.transform.position.x;
            r.Do("wait 2");
            Assert.Equal(x, train.transform.position.x, 3);
            // Clicked again, with BackButton, it moves right, back the way it came.
            r.Do("click ActionButton", "click BackButton", "wait 0.5");
            Assert.True(train.transform.position.x > x);
        }

        [Fact]
        public void AStationFacingLeftIsTurnedAboutYAndItsWaitingTrainStartsAfterAnotherBacksThrough()
        {
            Run r = new Run("TrainValley", 3);
            r.Do("wait 1");
            // Euler y of 180: the station is turned about Y to face left.
            Assert.Equal(180, Run.Game<TrainCell>("Cell1-7").GetComponentInChildren<Station>().transform.eulerAngles.y, 2);

            // with seed 3 the first train leaves the left-hand station; backed in, it stops there while the station
            // gets its next train; sent on, the waiting train starts by itself once it has gone, and arrives
            r.Do("click RailButton", "click Cell1-1", "click Cell1-2", "click Cell1-3", "click Cell1-4", "click Cell1-5", "click Cell1-6");
            // The train is backed in after 2.5 s, held there 15 s, then sent on; the waiting train
            // must leave and arrive within 9 s.
            r.Do("wait 1.2", "click Button", "wait 2.5", "click BackButton", "wait 15", "click ActionButton", "wait 9");
            Assert.Contains("END LEVEL GOOD!", r.Output);
        }
    }
}
