/*
 * Runs the level sequence of the rocket game. Start registers the three clips, creates a fade
 * screen and builds the level at currentLevelIndex. Each level's RocketFollowController is
 * subscribed for lives, sounds, reloads and level completion. Reloading and advancing both go
 * through a fade: at the OPAQUE point the level is rebuilt, and at the INVISIBLE point the rocket
 * is enabled again.
 */
using UnityEngine;
using EduUtils.Visual.FadeScreen;
using UnityEngine.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class RocketRollGame : CusomGameScript
{
    public AudioClip goodFX, badFX, flyFX;
    public LifeHUD lifeHud;
    public Transform[] Levels;
    public int currentLevelIndex;
    Transform CurrentLevel;
    public RocketFollowController RocketRoll;
    FadeScreen FSCreen;
    SoundManager sManager;
    SoundClip goodFXClip, badFXClip, flyFXClip;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        flyFXClip = sManager.addSound(flyFX, "SFX");
        // The looping fly sound plays at a quarter of the relative volume.
        flyFXClip.RelativeVolume = 0.25f;
        FSCreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        FSCreen.FadeEvent += FSCreen_FadeEvent;
        ShowLevel();
    }

    /// <summary>
    /// The stop flag overrides soundIndex and stops everything. Any index other than 0 or 1 means
    /// the fly sound, which starts only when it is not already playing, so the per-frame thrust
    /// calls do not restart it.
    /// </summary>
    public void DoSound(int soundIndex, bool stop)
    {
        /*
         * 0 GOOD
         * 1 BAD
         */
        if (stop)
        {
            sManager.StopAll();
        }
        else
        {
            if (soundIndex == 0)
            {
                sManager.Play(goodFXClip);
            }
            else if (soundIndex == 1)
            {
                sManager.Play(badFXClip);
            }
            else { 
                if (sManager.IsPlaying(flyFXClip) == false) { 
                    sManager.Play(flyFXClip);
                }
            }
        }
    }

	public void StopFlySound() {
		sManager.StopAll ();
	}

    void FSCreen_FadeEvent(FadeScreen target, FadeState state)
    {
        if (state == FadeState.OPAQUE)
        {
            ShowLevel();
        }
        if (state == FadeState.INVISIBLE)
        {
            if (RocketRoll != null)
            {
                RocketRoll.gameEnabled = true;
            }
        }
    }

    /// <summary>
    /// Destroying the previous instance and instantiating the prefab again means a reload starts
    /// from a fresh rocket with defeat cleared. currentLevelIndex must be inside Levels.
    /// </summary>
    void ShowLevel()
    {
        if (CurrentLevel != null)
        {
            Destroy(CurrentLevel.gameObject);
        }

        CurrentLevel = Instantiate(Levels[currentLevelIndex], Vector3.zero, Quaternion.identity);
        CurrentLevel.gameObject.SetActive(true);

        RocketRoll = CurrentLevel.GetComponentInChildren<RocketFollowController>();
        RocketRoll.LevelDone += RocketRoll_LevelDone;
        RocketRoll.gameEnabled = true;
        RocketRoll.Reload += ReloadLevel;
        RocketRoll.LifeEvent += RocketRoll_LifeEvent;
        RocketRoll.SoundEvent += DoSound;
    }

    void RocketRoll_LifeEvent()
    {
        if (lifeHud.decreaseLifes() <= 0) {
            Debug.Log("END GAME BAD!");
            die(0);
        }
    }

	// Update is called once per frame
	void Update ()
	{
	}

    /// <summary>
    /// The index is left unchanged, so the fade rebuilds the same level.
    /// </summary>
    void ReloadLevel()
    {
        FSCreen.FadeInOut(0.7f, 0.5f);
    }

	void RocketRoll_LevelDone()
    {
        // With three levels, finishing index 2 moves the index to 3, which ends the game with
        // die(1). Otherwise the rocket is frozen while the fade builds the next level.
        currentLevelIndex++;
        if (currentLevelIndex >= Levels.Length)
        {
            Debug.Log("END GAME GOOD!");
            die(1);
        }
        else
        {
            RocketRoll.gameEnabled = false;
            Debug.Log("Fade");
            FSCreen.FadeInOut(0.7f, 0.5f);
        }
    }
}
