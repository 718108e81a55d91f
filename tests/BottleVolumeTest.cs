/*
 * Checks the bottle and label pairing game. The first test pairs each bottle with the label of the
 * same child index in every round, after one mismatch, and expects the label to end up on its
 * bottle. The second test repeats one mismatch until the game ends and checks that clicking is
 * switched off.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BottleVolumeTest
    {
        [Fact]
        public void ABottleAndItsVolumeScoreAWrongPairCostsALifeAndAllPairsOfAllRoundsWin()
        {
            Run r = new Run("BottleVolume", 1);
            BottleVolumeGameManager game = Run.Game<BottleVolumeGameManager>("Game");
            for (int round = 1; round <= game.toAsk; round++)
            {
                Assert.Equal(round, game.asked);
                foreach (ObjectSequence bottle in game.bottles)
                {
                    // The right label shows the same child index as the bottle, and Single fails
                    // the test unless exactly one label does.
                    ObjectSequence label = game.labels.Single(l => l.CurrentChildIndex == bottle.CurrentChildIndex);
                    if (round == 1 && bottle == game.bottles[0])
                    {
                        // The mismatch is clicked bottle first, while the right pair below is
                        // clicked label first, so both orders are tried.
                        r.Do("click " + bottle.name, "click " + game.labels.First(l => l != label).name);
                        Assert.EndsWith("Bad\n[life] 2", r.Output.Trim());
                    }
                    r.Do("click " + label.name, "click " + bottle.name, "wait 1.1");
                    Assert.EndsWith("Good", r.Output.Trim());
                    // After the 1.1 second wait, the label has moved to within 0.3 units of its
                    // bottle.
                    Assert.True(Vector3.Distance(label.transform.position, bottle.transform.position) < 0.3f);
                }
                r.Do("wait 4");
            }
            string[] lines = r.Output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            // Six Good lines over all rounds, so toAsk times the number of bottles must be 6.
            Assert.Equal(6, lines.Count(l => l == "Good"));
            Assert.Equal(new[] { "End Game Good", "[die] 1" }, lines.TakeLast(2));
            Assert.True(r.Ended);
        }

        [Fact]
        public void TheWrongPairThatTakesTheLastLifeEndsTheGameWithNoMoreClicks()
        {
            Run r = new Run("BottleVolume", 1);
            BottleVolumeGameManager game = Run.Game<BottleVolumeGameManager>("Game");
            ObjectSequence bottle = game.bottles[0];
            string wrong = game.labels.First(l => l.CurrentChildIndex != bottle.CurrentChildIndex).name;
            for (int i = 0; i < 3; i++)
            {
                // The same wrong pair is clicked three times, and the third mismatch must end the
                // game with [die] 0.
                r.Do("click " + bottle.name, "click " + wrong);
            }
            Assert.EndsWith("End Game Bad\n[die] 0", r.Output.Trim());
            // Reads the game's canClick member by name.
            Assert.False(Run.Get<bool>(game, "canClick"));
        }
    }
}
