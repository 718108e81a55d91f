using EduUtils.Visual.FadeScreen;
using UnityEngine;

public class TrainValleyMain : CusomGameScript {
    public TrainValleyLevelManager[] Levels;

    TrainValleyLevelManager level;

    public int levelIndex;

    FadeScreen FSCreen;
    // Use this for initialization
    void Start() {
        // It starts invisible. Its OPAQUE event is what drives level swaps.
        FSCreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        FSCreen.FadeEvent += FSCreen_FadeEvent;
        ShowLevel();
    }

    /// <summary>
    /// The level is swapped while the screen is fully covered, so the switch is not seen.
    /// </summary>
    void FSCreen_FadeEvent(FadeScreen target, FadeState state) {
        if (state == FadeState.OPAQUE) {
            // while the screen is covered, go to the next level
            ShowLevel();
        }
    }

    void ShowLevel() {
        // when game is reloaded delete the current level and create a new one
        if (level != null) {
            Destroy(level.gameObject);
        }
        level = Instantiate(Levels[levelIndex]);
        level.gameObject.SetActive(true);
        // when a level is done go to the next one and do a flash
        level.GameDone += Level_GameDone;
    }

    /// <summary>
    /// After the last level the game ends. Otherwise only the index advances, and ShowLevel runs
    /// later from the fade event.
    /// </summary>
    void Level_GameDone() {
        if (levelIndex >= Levels.Length - 1) {
            // game is over. end game!
            Debug.Log("END GAME GOOD!");
            Destroy(level.gameObject);
            die(1);
            return;
        }
        levelIndex++;
        FSCreen.FadeInOut(.7f, .5f);
    }
}
