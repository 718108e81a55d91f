namespace EduUtils.Gamification.Rewards
{
    public class GameResultVisualizator
    {
        // The result a game ends with (the value passed to die).
        public enum GameState
        {
            FAILED = 0,
            COMPLETED = 1
        }
    }
}
