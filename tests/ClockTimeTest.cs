/*
 * Plays ClockTime at level 1 by dragging the minute hand around the dial until the clock matches
 * the digital time, then pressing Check. Turn returns the time it left the hand on, so the first
 * round's wrong setting becomes the starting point for the right one. Each round checks the asked
 * count. The end checks two goods and that the run has ended.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Tests
{
    public class ClockTimeTest
    {
        [Fact]
        public void TheWallClockShowingTheDigitalTimeScoresAWrongTimeCostsALifeAndAllTimesWin()
        {
            Run r = new Run("ClockTime", 1);
            ClockTimeGameManager game = Run.Game<ClockTimeGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(round, game.asked);
                int time = game.ora * 60 + game.minute, clock = 0;
                if (round == 1)
                {
                    // This sets the hand one hour past the asked time, so the next Check must
                    // fail.
                    clock = Turn(r, clock, time + 60);
                    r.Do("click Check");
                    Assert.EndsWith("Bad\n[sound] bad\n[life] 2", r.Output.Trim());
                }
                Turn(r, clock, time);
                Assert.Equal(new[] { game.ora, game.minute }, new[] { game.acMinut.ora, game.acMinut.minute });
                r.Do("click Check", "wait 3");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            Assert.Equal(2, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
            Assert.True(r.Ended);
        }

        // Takes the minute hand and turns it from one time to another (minutes on a 12-hour dial) in 5-minute steps
        // round the dial's centre (0, -1), the short way.
        static int Turn(Run r, int from, int to)
        {
            // The double modulo keeps a negative difference inside 0..719 before it is split into
            // 5-minute steps. For example, going from 0 to 65 gives 13 steps, and going from 0 to
            // 700 gives 140 steps.
            int steps = ((to - from) % 720 + 720) % 720 / 5;
            // A full turn is 144 steps, so more than 72 steps means going backwards is shorter.
            // For example, 140 steps forward becomes 4 steps back.
            int step = steps > 72 ? -5 : 5;
            // The first click on the tip picks the hand up, and the click after the moves puts it
            // down.
            r.Do("click MinuteTip");
            // The loop makes 'steps' moves forward, or 144 - steps moves backward, and in both
            // cases the last move lands on 'to'.
            for (int m = from + step; m != from + step * ((step > 0 ? steps : 144 - steps) + 1); m += step)
            {
                // The hand's angle is 90 - 6m degrees, so m = 0 points straight up and m = 15
                // points right. The tip is placed on a circle of radius 2.
                double a = (90 - 6 * m) * Math.PI / 180;
                r.Do(string.Format(CultureInfo.InvariantCulture, "move {0:0.000} {1:0.000}", 2 * Math.Cos(a), 2 * Math.Sin(a) - 1));
            }
            r.Do("click MinuteTip", "wait 0.1");
            return to;
        }
    }
}
