/*
 * Runs a side-scrolling flight round in three modes picked each frame in Update. The bird waits in
 * aiming mode until a click launches it. In free flight, clicks spend collected lift arrows on
 * jumps. A rocket ride hides the bird on a rocket until the rocket flags itself destroyed. Trigger
 * contacts reach liftArrowHit through a ColliderEventSystem added in Start. Crossing endX plays an
 * exit tween that ends in die(1), and losing the last life ends in die(0) once the hit effect
 * finishes.
 */
using UnityEngine;
using EduUtils.Sound;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine.UI;
using TMPro;
using EduUtils.Visual.FadeScreen;
using EduUtils.Common;

public class FlyingBirdGame : CusomGameScript
{
    public LifeHUD lifeHUD;
    public float mouseLaunchForce = 1000;
    public float mouseMinY = -3.5f;
    public float mouseFlyZRotation = -60;
    public float jumpMaxForce = 15;
    private bool aiming = true;
    public AudioClip clickFX;
    public AudioClip collectFX;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip bamfFX;
    public AudioClip rocketFlyFX;
    [ReadOnly]
    public bool done = false;
    public ParticleSystemCleaner badEffectPrefab;
    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner pickupEffectPrefab;
    public Rigidbody2D bird;
    public Transform arrow;
    public GameObject[] liftArrows;
    public FollowerCam followerCam;
    public float startX;
    public float endX;
    /// <summary>
    /// Latch that makes a dip below mouseMinY cost only one life until the bird climbs back above
    /// it.
    /// </summary>
    private bool isBad;
    public bool imune = false;
    private RocketFly Rocket;
    private SoundManager sManager;
    private SoundClip clickFXClip;
    private SoundClip badFXClip;
    private SoundClip bamfFXClip;
    private SoundClip collectFXClip;
    private SoundClip rocketFlyFXClip;
    private TimeCalculator tCalc;
    public float moveTime;
    private bool isCannon;
    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        bamfFXClip = sManager.addSound(bamfFX, "SFX");
        collectFXClip = sManager.addSound(collectFX, "SFX");
        rocketFlyFXClip = sManager.addSound(rocketFlyFX, "SFX");
        tCalc = new TimeCalculator(moveTime, 1);

        ColliderEventSystem cCol = bird.gameObject.AddComponent<ColliderEventSystem>();
        cCol.TriggerEntered += liftArrowHit;

    }

    private void liftArrowHit(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (imune) return;
        // A lift arrow pickup adds one to the shown count; setLiftArrowCount clamps at
        // liftArrows.Length, so pickups past a full row add nothing.
        if (other.tag == "aripi")
        {
            Debug.Log("Collect lift arrow");
            Instantiate(pickupEffectPrefab, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);
            sManager.Play(collectFXClip);
            setLiftArrowCount(getLiftArrowCount() + 1);
        }
        if (other.tag == "norFulger" || other.tag == "paper" || other.tag == "zmeu")
        {
            // Disabling the hit collider keeps one obstacle from costing a life again on a later
            // contact.
            other.enabled = false;
            TakeLife();
        }
        if (other.tag == "norTun")
        {
            Destroy(other.gameObject);
            // isCannon is read inside addJump to pick the bamf sound instead of the click sound,
            // so it must wrap the call.
            isCannon = true;
            addJump(jumpMaxForce * 1.25f);
            isCannon = false;
        }
        if (other.tag == "racheta")
        {
            other.enabled = false;
            Rocket = other.GetComponent<RocketFly>();
            Rocket.Fly();
            imune = true;
            // The bird stops simulating, rides as a child of the rocket and is hidden by clearing
            // its sprite colors; Update undoes each of these when the rocket is destroyed.
            bird.velocity = Vector2.zero;
            bird.isKinematic = true;
            bird.transform.SetParent(other.transform);

            SpriteRenderer[] renders = bird.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer render in renders)
            {
                render.color = Color.clear;
            }
            followerCam.target = other.transform;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (Rocket != null)
        {
            if (!sManager.IsPlaying(rocketFlyFXClip)) sManager.Play(rocketFlyFXClip);
            if (Rocket.destroyed)
            {
                // Ending the ride stops every sound, clears aiming so flight mode follows, and
                // undoes the hiding and parenting.
                sManager.StopAll();
                Rocket = null;
                aiming = false;
                bird.isKinematic = false;
                bird.transform.parent = null;
                followerCam.target = bird.transform;
                imune = false;
                bird.GetComponent<PolygonCollider2D>().enabled = true;
                bird.GetComponent<ObjectSequence>().enabled = true;
                SpriteRenderer[] renders = bird.GetComponentsInChildren<SpriteRenderer>();
                foreach (SpriteRenderer render in renders)
                {
                    render.color = Color.white;
                }

                addJump(0);

            }
            return;
        }
        if (done) return;
        if (bird.transform.position.x >= endX && !done)
        {
            done = true;
            imune = true;
            bird.isKinematic = true;
            bird.velocity = Vector2.zero;
            Move();
        }
        else
        if (aiming)
        {
            if (Input.GetMouseButtonDown(0))
            {
                aiming = false;
                bird.isKinematic = false;
                bird.transform.parent = null;
                followerCam.enabled = true;
                sManager.Play(bamfFXClip);
                // Geom.launchObj gets the arrow's position, its first child's position and
                // mouseLaunchForce; the bird is then tilted to mouseFlyZRotation over 1.5 seconds.
                Geom.launchObj(bird.gameObject, arrow.position, arrow.GetChild(0).position, mouseLaunchForce);
                bird.transform.DORotate(new Vector3(0, 0, mouseFlyZRotation), 1.5f).SetEase(Ease.Linear);
            }
        }
        else
        {
            bool isEnter = false;

            if (Input.GetMouseButtonDown(0))
            {
                // A click in flight jumps only when at least one lift arrow is showing, and spends
                // one.
                if (getLiftArrowCount() > 0)
                {
                    setLiftArrowCount(getLiftArrowCount() - 1);
                    addJump(0);
                }
            }

            // Horizontal speed is forced to 11 every frame, so in flight only vertical motion
            // varies.
            if (bird.velocity.x != 11f)
            {
                Vector2 velocity = bird.velocity;
                velocity.x = 11f;
                bird.velocity = velocity;
            }
            // Falling below mouseMinY bounces the bird with 1.25 times jumpMaxForce and costs a
            // life; isBad stays set until y rises above mouseMinY again.
            if (bird.transform.position.y < mouseMinY && !isEnter && !isBad)
            {
                addJump(jumpMaxForce * 1.25f);
                isBad = true;
                TakeLife();
            }
            if (bird.transform.position.y > mouseMinY && isBad)
            {
                isBad = false;
            }
        }
    }

    private void Move()
    {
        followerCam.enabled = false;
        // The drop time comes from tCalc for the distance to the camera's height; then the bird
        // slides to x = 400 in 3 seconds and die(1) ends the round.
        float time = tCalc.calcTime(bird.transform.localPosition, new Vector3(bird.transform.localPosition.x, followerCam.transform.position.y));
        bird.transform.DOMoveY(followerCam.transform.position.y, time).SetEase(Ease.Linear).OnComplete(() =>
        {
            bird.transform.DOMoveX(400, 3).SetEase(Ease.Linear).OnComplete(() =>
            {
                bird.transform.DOKill();
                die(1);
            });
        });
    }

    private void TakeLife()
    {
        Debug.Log("take life!");
        sManager.Play(badFXClip);
        ParticleSystemCleaner badEffect = Instantiate(badEffectPrefab, bird.transform.position, Quaternion.identity);
        // Only the last life waits for the hit effect's ParticleSystemDone before die(0); the bird
        // is destroyed at once and done stops Update's flight logic.
        if (lifeHUD.decreaseLifes() == 0)
        {
            badEffect.ParticleSystemDone += badEffectDone;

            done = true;
            Destroy(bird.gameObject);
            Debug.Log("END GAME BAD");
        }

    }

    private void badEffectDone(ParticleSystemEvent target)
    {
        die(0);
    }

    private int getLiftArrowCount()
    {
        // Counts active arrows from the front, stopping at the first inactive one;
        // setLiftArrowCount fills from the front, so this equals the number shown.
        int value = 0;
        for (int i = 0; i < liftArrows.Length; i++)
            if (!liftArrows[i].activeSelf)
                break;
            else value++;
        return value;
    }
    private void setLiftArrowCount(int count)
    {
        if (count < 0) count = 0;
        if (count > liftArrows.Length) count = liftArrows.Length;
        for (int i = 0; i < liftArrows.Length; i++)
            if (i < count)
                liftArrows[i].SetActive(true);
            else
                liftArrows[i].SetActive(false);
    }
    private void addJump(float overwrideForce = 0, bool cannon = false)
    {
        cannon = isCannon;
        // verticalForce is the force that would give the current vertical speed in one physics
        // step, so adding force minus it aims for a vertical speed of force * fixedDeltaTime /
        // mass. Example: mass 1, fixedDeltaTime 0.02, force 15, velocity.y -2 gives verticalForce
        // -100 and an added 115; any velocity.y of 0.3 or more adds nothing and plays no sound.
        float verticalForce = bird.velocity.y / Time.fixedDeltaTime * bird.mass;
        float force = jumpMaxForce;
        if (overwrideForce != 0)
            force = overwrideForce;

        if (force - verticalForce > 0)
        {
            sManager.Play(cannon ? bamfFXClip : clickFXClip);
            bird.AddForce(new Vector2(0, force - verticalForce));
        }

    }
}
