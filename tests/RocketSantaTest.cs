/*
 * Plays RocketSanta at level 1. The first flight collects two gifts and opens the shop with 28
 * coins. Fuel is bought once, and a second press changes nothing. Two flights follow, with boost
 * bought between them. A last flight then ends the game with three gifts.
 */
using EduUtils.Visual;
using Xunit;

namespace Tests
{
    public class RocketSantaTest
    {
        [Fact]
        public void FlightShopAndASecondFlightWin()
        {
            Run r = new Run("RocketSanta", 1).Do("click Santa", "wait 3", "down", "wait 1.2", "up", "wait 8");
            RocketSantaManin game = Run.Game<RocketSantaManin>("Game");
            // The coin display is read again after each step, so its current number follows the
            // purchases.
            ObjectSequenceNumberDisplay coins = game.jetPack.CoinNumber;
            Assert.Equal(2, game.collectedGifts);
            Assert.NotNull(UnityEngine.Host.Find("Shop"));
            Assert.Equal(28, coins.currentNumber);

            r.Do("click FuelButton");
            // One fuel purchase raises the bar to 20 and takes the coins from 28 to 8.
            Assert.Equal(20, game.Shop.fuelBar.precentage);
            Assert.Equal(8, coins.currentNumber);
            // The second press leaves both the bar and the coins unchanged.
            r.Do("click FuelButton");
            Assert.Equal(20, game.Shop.fuelBar.precentage);
            Assert.Equal(8, coins.currentNumber);

            // Two flights aside (boost bought after the first): each upgrade is the default plus the shop's bars.
            string[] aside = { "click CloseButton", "click Santa", "move -8 0", "wait 3", "down", "wait 1.5", "up", "wait 20" };
            r.Do(aside).Do("click BoostButton").Do(aside);
            Assert.Equal(10, game.Shop.boostBar.precentage);
            r.Do("click CloseButton");
            Assert.Equal(9, game.jetPack.jetPackBarDecreaseValue);
            Assert.Equal(1.9f, game.jetPack.boostBarDecreaseValue, 3);

            // The last flight brings the third gift and ends the game.
            r.Do("click Santa", "wait 12");
            Assert.EndsWith("END GAME GOOD!\n[die] 1", r.Output.Trim());
            Assert.Equal(3, game.collectedGifts);
            Assert.True(r.Ended);
        }
    }
}
