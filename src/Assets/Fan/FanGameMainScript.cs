/*
 * Runs the list of path levels one at a time. The play/pause button controls the current run, hits
 * are turned into effects, score and lost lives, and levels change behind a fade. Start registers
 * the sounds and button handlers, creates the fade screen and shows the first level. LevelDone
 * calls GameDone, which advances currentLevelIndex and starts the fade; once the fade turns
 * invisible, ShowLevel replaces the level instance. Reload fades without advancing, so the same
 * level is rebuilt. canClick blocks the buttons from a level end or reload until the fade
 * completes.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;

using UnityEngine;

public class FanGameMainScript : CusomGameScript
{
	public LifeHUD lifeHud;
	public AudioClip GoodFX, BadFX, ClickFX;
    public BooringLevelManager[] Levels;
    public ParticleSystemCleaner PoofFX, StarsFX;
    public ObjectSequence AnimalButton;
    public Transform ReloadButton;

    /// <summary>
    /// Index into Levels of the level shown. ShowLevel reads it when the fade completes, so
    /// GameDone must advance it before the fade starts.
    /// </summary>
    public int currentLevelIndex = 0;

    private BooringLevelManager CurrentLevel;

    private FadeScreen FSCreen;
    SoundManager sManager;
    SoundClip GoodFXClip, BadFXClip, ClickFXClip;

    public bool canClick = true;

    // Start is called before the first frame update
    void Start()
    {
	SoundManager.reset();
	sManager = SoundManager.getInstance();
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");
        ClickFXClip = sManager.addSound(ClickFX, "SFX");
	ReloadButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += DoReload;

	FSCreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
	FSCreen.FadeEvent += FSCreenEvent;

	AnimalButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += FanGameMainScript_MouseEvent;

        ShowLevel();
    }

    private void FanGameMainScript_MouseEvent(GameObject target, MouseEventType type)
    {
	switch(type)
	{
	    case MouseEventType.DOWN:
                if (canClick)
                {
                    ClickFXClip.Play();
                    // Child 0 is the play state: pressing it starts or resumes the run and
                    // switches to child 1; pressing child 1 pauses and switches back.
                    if (AnimalButton.CurrentChildIndex == 0)
                {
                    CurrentLevel.Play();
                }
                else
                {
                    CurrentLevel.Pause();
                }
                AnimalButton.setCurrentChildIndex(AnimalButton.CurrentChildIndex == 0 ? 1 : 0);
                }
		break;
	    default: break;
	}
    }

    void FSCreenEvent(FadeScreen target, FadeState state)
    {
	switch(state)
	{
	    case FadeState.INVISIBLE:
		ShowLevel();
		break;
	    default: break;
	}

	// Clicks are allowed again only once the fade is fully gone, which is after ShowLevel has
	// built the new level.
	if(state == FadeState.INVISIBLE)
	{
            canClick = true;
	}
    }

    void GameDone()
    {
	GoodFXClip.Play();
     canClick = false;
	currentLevelIndex++;
	// After the last level the game ends with a win; all tweens are killed first.
	if(currentLevelIndex >= Levels.Length)
	{
            DOTween.KillAll();
	    Debug.Log("END GAME GOOD!");
        canClick = false;
	    die(1);
	    return;
	}

	FSCreen.FadeInOut(0.7f, 0.5f);
    }

    void ShowLevel()
    {
        if (CurrentLevel != null)
        {
            Destroy(CurrentLevel.gameObject);
        }
        // A fresh copy of the prefab is made, so a reload starts from the prefab's state. Handlers
        // are subscribed on the new instance.
        CurrentLevel = Instantiate(Levels[currentLevelIndex], Vector3.zero, Quaternion.identity);
        CurrentLevel.gameObject.SetActive(true);
        CurrentLevel.LevelDone += GameDone;
        CurrentLevel.HitEvent += HitDone;

    
        // Each level opens with the button in its play state.
        AnimalButton.setCurrentChildIndex(0);
    }

    private void HitDone(BooringLevelManager.HitType type, Transform hitTarget)
    {
        switch (type)
        {
            case BooringLevelManager.HitType.coin:
                Instantiate(StarsFX, hitTarget.position, Quaternion.identity);
                GoodFXClip.Play();
                // doneTween compares this count with the level's coin goal.
                CurrentLevel.collected++;
                Destroy(hitTarget.gameObject);
                break;
            case BooringLevelManager.HitType.midPoint:
                Destroy(hitTarget.gameObject);
                break;
            case BooringLevelManager.HitType.enemy:
                Instantiate(PoofFX, hitTarget.position, Quaternion.identity);
                Destroy(hitTarget.gameObject);
                TakeLife();
                break;
            // An obstacle is not destroyed; the level disables its collider, so it costs a life
            // only once.
            case BooringLevelManager.HitType.obstacle:
                Instantiate(PoofFX, hitTarget.position, Quaternion.identity);
                TakeLife();
                break;
            default: break;
        }
        
    }

    private void TakeLife()
    {
        BadFXClip.Play();
        Debug.Log("Take life!");
        // When lives reach zero, all tweens are stopped and the game ends with a loss.
        if (lifeHud.decreaseLifes() <= 0)
        {
            DOTween.KillAll();
            CurrentLevel.Pause();
            die(0);
        }
    }

    private void DoReload(GameObject target, MouseEventType type)
    {
	switch(type)
	{
	    case MouseEventType.DOWN:
	    if(canClick)
		{
		    canClick = false;
		    // Stopping the level halts dragging and Update during the fade; the level is then
		    // rebuilt from its prefab.
		    CurrentLevel.stop = true;
		    DOTween.KillAll();
		    FSCreen.FadeInOut(0.7f, 0.5f);
		}
	    break;
	    default: break;
	}
    }
}
