/*
 * Plays the explosion sound for each reported match and grows a progress bar by each match, ending
 * the level as a success once the bar reaches 100.
 */
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class CandyCrushMainScript : CusomGameScript
{
    private SoundManager sManager;
    public AudioClip ExplosionFX;
    SoundClip ExplosionFXClip;

    public ScalingBar scalingBar;
    public float scaleIndex = 0f;

    public CandyCrushGame game;
    
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        ExplosionFXClip = sManager.addSound(ExplosionFX, "SFX");

        game.MatchDone += DoneMatch;
    }

    private void DoneMatch(int type, int count)
    {
        // With scaleIndex 0.5 and a match of 3, the bar gains 0.5 * 3 + 3 = 4.5.
        scalingBar.precentage += scaleIndex * count + count;

        if (scalingBar.precentage >= 100)
        {
            // Disabling the game stops updateGrid; the grid then tweens up to y 16, and EndGame
            // runs one second after the tween ends.
            game.gameEnabled = false;
            game.grid.transform.DOMoveY(16f, 1.5f).SetDelay(1f).OnComplete(() => {
            Invoke("EndGame", 1.0f);
        });
        }

        sManager.Play(ExplosionFXClip);
    }

    void EndGame()
    {
        Debug.Log("END GAME GOOD!");
        die(LevelResult.Success);
    }
}
