using Xunit;
using Xunit.Abstractions;
namespace Tests
{
    public class TmpTrainValleyScan
    {
        readonly ITestOutputHelper o;
        public TmpTrainValleyScan(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Scan()
        {
            string bad = "";
            for (int seed = 1; seed <= 60; seed++)
            {
                Run r = new Run("TrainValley", seed);
                r.Do("wait 1", "click RailButton", "click Cell1-1", "click Cell1-2", "click Cell1-3", "click Cell1-4", "click Cell1-5", "click Cell1-6",
                    "wait 1.2", "click Button", "wait 5", "wait 22", "click RailButton", "click Cell2-2", "click Cell2-3", "click Cell2-4", "click Cell2-5", "wait 10");
                if (!r.Output.Contains("END GAME GOOD!")) bad += seed + " ";
                System.IO.File.WriteAllText("/tmp/scan.txt", seed + ": " + bad);
            }
            System.IO.File.WriteAllText("/tmp/scan.txt", bad);
        }
    }
}
