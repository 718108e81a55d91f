/*
 * Runs the rocket game rounds: loads the sound effects, shows a fresh copy of the map, and counts
 * gifts until the target is reached. ShowMap replaces any previous map instance, points the camera
 * at the new Santa and applies jetpack upgrades. Closing the shop resets the gift count and calls
 * ShowMap again. Map events are routed to the collect counter and to the sound handler.
 */
using UnityEngine;
using UnityEngine.Events;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;
using UnityEngine.SceneManagement;
using EduUtils.Sound;

public class RocketSantaManin : CusomGameScript
{

    public AudioClip boostFX;
    public AudioClip GoodFX;
    public AudioClip BadFX;
    public AudioClip launchFX;
    public AudioClip clickFX;
    private SoundManager sManager;
    private SoundClip boostFXClip;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip launchFXClip;
    private SoundClip clickFXClip;

    public ObjectSequenceNumberDisplay ToCollect;
    public ObjectSequenceNumberDisplay Collected;

    public Map map;


    public FollowerCam cam;
    private Map currentMap;

    public SantaShop Shop;
    public JetpackBoost jetPack;
    [ReadOnly]
    public int collectedGifts;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        boostFXClip = sManager.addSound(boostFX, "SFX");
        goodFXClip = sManager.addSound(GoodFX, "SFX");
        badFXClip = sManager.addSound(BadFX, "SFX");
        launchFXClip = sManager.addSound(launchFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        Shop.OnUpgradeCompllete += Shop_OnUpgradeCompllete;
        Shop.ButtonClickEvent += Shop_ButtonClickEvent;
        ShowMap();
    }

    private void Shop_ButtonClickEvent()
    {
        sManager.Play(clickFXClip);
    }

    private void Map_SantaSoundEvent(int soundIndex, bool stop)
    {
        if (stop)
        {
            sManager.StopAll();
        }
        else
        {
            if (soundIndex == 0)
            {
                // Boost requests arrive every frame while boosting, so the clip is only started
                // when it is not already playing.
                if (!sManager.IsPlaying(boostFXClip))
                {
                    sManager.Play(boostFXClip);
                }
            }
            else if (soundIndex == 1)
            {
                sManager.Play(goodFXClip);
            }
            else if (soundIndex == 2)
            {
                sManager.Play(badFXClip);
            }
            else
            {
                sManager.Play(launchFXClip);
            }
        }
    }

    public void StopSound()
    {
        sManager.StopAll();
    }

    /// <summary>
    /// Raised when the shop closes. The gift count starts over and a new map replaces the old one.
    /// </summary>
    private void Shop_OnUpgradeCompllete()
    {
        collectedGifts = 0;
        Collected.setNumber(0);
        ShowMap();
    }

    private void ShowMap()
    {
        if (currentMap != null)
        {
            Destroy(currentMap.gameObject);
        }
        // Instantiates a copy of the map template, so each round starts from the template's state.
        // The camera stays disabled here, and is expected to be enabled somewhere else once Santa
        // is in position.
        currentMap = Instantiate(map);
        currentMap.gameObject.SetActive(true);
        cam.target = currentMap.Santa.transform;
        cam.followOnY = true;
        cam.enabled = false;
        currentMap.CollectEvent += CurrentMap_CollectEvent;
        currentMap.SantaSoundEvent += Map_SantaSoundEvent;
        jetPack.Upgrade();
    }

    private void CurrentMap_CollectEvent()
    {
        collectedGifts++;
        Collected.setNumber(collectedGifts);

        // The game is won once the collected gifts reach the number shown by ToCollect. The map is
        // destroyed before die(1) is called.
        if (collectedGifts >= ToCollect.currentNumber)
        {
            if (currentMap != null)
            {
                Destroy(currentMap.gameObject);
            }
            Debug.Log("END GAME GOOD!");
            die(1);
        }
    }

}
