/*
 * Flies Santa up the screen, steering from the mouse and spending jetpack fuel and boost.
 * FixedUpdate handles the launch: a click sets a high upward speed from the cannon that falls 0.5
 * per physics step to originalBoost, then launchDone lets Update apply boost while the mouse is
 * held. Update and FixedUpdate share launchClicked, boost and the two jetPack bars. Once both bars
 * are empty, Santa becomes immune, earns bonus coins for height, sets defeat, and opens a
 * parachute when falling fast. Trigger contacts collect coins, gifts and fuel, and SoundEvent
 * reports which sound to play or stop.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;


public class RocketSantaFlyController : MonoBehaviour
{
    //SANTA SETUP
    [Header("SANTA SETUP")]
    public FollowerCam cam;


    public JetpackBoost jetPack;

    /// <summary>
    /// The int picks the sound: 0 for the boost loop, 1 for a pickup, 3 for the launch. When the
    /// bool is true it marks a stop.
    /// </summary>
    public event UnityAction<int, bool> SoundEvent;

    public Rigidbody2D SantaRb;

    public Transform RocketSmoke;
    public Transform Parachute;

    public Transform Shoop;

    public Transform LeftArrow;
    public Transform RightArrow;
    public Transform BoostButton;

    public Transform Point;

    [ReadOnly]
    public int CollectedGifts;

    public event UnityAction CollectedGiftDelegate;

    public int ToCollect;

    public float originalBoost;
    public float rocketFlyBoost;
    public float riseBoostValue;


    public float smooth;

    public bool isImune;

    private Vector3 originPosition;

    private Quaternion originRotation;

    /// <summary>
    /// Subtracted from the shake offset each frame. With the defaults 0.1 and 0.002, one shake
    /// lasts 50 frames unless it is restarted.
    /// </summary>
    public float shake_decay = 0.002f;

    public float shake_intensity = 0.1f;

    private float temp_shake_intensity;

    private bool launched, launchDone;
    // a launch click seen in a frame, kept for the next physics step (a frame may have none)
    private bool launchClicked;
    private float startTime;

    private bool boost;
    private float currentYposition;
    public float minYposition;
    [ReadOnly]
    public Vector3 startPosition;
    private Vector3 CamStartPosition;

    private bool defeat;

    public float moveSpeed = 0.004f;

    private ObjectSequence Santa;
    private bool parachuteIsOpen;
    // Start is called before the first frame update
    void Start()
    {
        CamStartPosition = cam.transform.position;
        startPosition = transform.position;
        startTime = Time.time;
        // Contacts are reported through ColliderEventSystem instead of OnTriggerEnter2D.
        gameObject.AddComponent<EduUtils.Events.ColliderEventSystem>().TriggerEntered += RocketSantaFlyController_TriggerEntered;

        Santa = GetComponent<ObjectSequence>();
    }

    void OnBoostButtonClick(GameObject target, MouseEventType type)
    {
        // While immune, this handler ignores all input.
        if (isImune) // INVINCIBLE
        {
            return;
        }

        if (launchDone && !defeat)
        {
            // Mirrors the held-mouse branch of Update: each call spends boost bar and sets upward
            // velocity to originalBoost + riseBoostValue.
            if (type == MouseEventType.DOWN || type == MouseEventType.PRESSED)
            {
                boost = true;

                if (SoundEvent != null)
                {
                    SoundEvent.Invoke(0, false);
                }

                rocketFlyBoost = originalBoost + riseBoostValue;

                RocketSmoke.gameObject.SetActive(true);
                jetPack.boostBar.precentage -= jetPack.boostBarDecreaseValue;
                SantaRb.velocity = new Vector3(0, rocketFlyBoost);

                ShakeSanta();
            }

            if (type == MouseEventType.UP || type == MouseEventType.EXIT)
            {
                boost = false;
                if (SoundEvent != null)
                {
                    SoundEvent.Invoke(0, true);
                }
                if (jetPack.boostBar.precentage > 0 && jetPack.jetPackBar.precentage <= 0 && RocketSmoke.gameObject.activeSelf)
                {
                    RocketSmoke.gameObject.SetActive(false);
                }
                temp_shake_intensity = 0;

                rocketFlyBoost = originalBoost;

                currentYposition = gameObject.transform.position.y;

                minYposition = currentYposition - minYposition;
            }

            // Jitters the transform around the pose saved by ShakeSanta. Only the x part of the
            // rotation is changed, by up to 0.2 times the current intensity.
            if (temp_shake_intensity > 0)
            {
                transform.position = originPosition + Random.insideUnitSphere * temp_shake_intensity;
                transform.rotation = new Quaternion(
                    originRotation.x + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                    originRotation.y,
                    originRotation.z,
                    originRotation.w);
                temp_shake_intensity -= shake_decay;
            }
        }


    }

    void OnRightArrowClick(GameObject target, MouseEventType type)
    {

        if (type == MouseEventType.DOWN || type == MouseEventType.PRESSED)
        {
            // Steps of 0.25 are allowed while x <= 8, so the point can reach 8.25 at most. For
            // example, from 8 it moves to 8.25 and then stops.
            if (Point.position.x <= 8)
            {
                Vector3 temp = Point.position;
                temp.x += 0.25f;
                Point.position = temp;
            }
        }
    }

    void OnLeftArrowClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN || type == MouseEventType.PRESSED)
        {
            if (Point.position.x >= -8)
            {
                Vector3 temp = Point.position;
                temp.x -= 0.25f;
                Point.position = temp;
            }
        }
    }

    void RocketSantaFlyController_TriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        // Touching the camera's collider puts Santa and the camera back at their start positions.
        // This check comes before the immunity check, so it also runs after fuel is spent.
        if (other.tag == "MainCamera")
        {
            cam.transform.position = CamStartPosition;
            ResetSanta();
            Shoop.gameObject.SetActive(true);
        }

        if (isImune)
        {
            return;
        }


        if (other.tag == "coin")
        {
            if (SoundEvent != null)
            {
                SoundEvent.Invoke(1, false);
            }
            int number = -1;
            // The coin value comes from which child of the parent sequence is shown: 0 gives 1, 1
            // gives 10, 2 gives 50. Any other index leaves number at -1, and that value is passed
            // on as it is.
            switch (other.transform.parent.GetComponent<ObjectSequence>().CurrentChildIndex)
            {
                case 0:
                    number = 1;
                    break;
                case 1:
                    number = 10;
                    break;
                case 2:
                    number = 50;
                    break;
                default: break;
            }
            // The collider is disabled so that the coin cannot be counted again while it jumps
            // toward the coin counter. It is credited and destroyed only when the jump finishes.
            other.enabled = false;
            other.transform.parent.DOLocalJump(jetPack.CoinNumber.transform.position, 2.5f, 1, 0.5f)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                jetPack.OnCoinCollect(number);
                Destroy(other.transform.parent.gameObject);
            });

        }

        if (other.tag == "gift")
        {
            if (SoundEvent != null)
            {
                SoundEvent.Invoke(1, false);
            }
            Destroy(other.gameObject);

            if (CollectedGiftDelegate != null)
            {
                CollectedGiftDelegate.Invoke();
            }
        }

        if (other.tag == "fuel")
        {
            if (SoundEvent != null)
            {
                SoundEvent.Invoke(1, false);
            }
            Destroy(other.gameObject);
            jetPack.OnCanisterCollect();
        }
    }

    void ResetSanta()
    {
        // Gravity and velocity are zeroed so that Santa rests at the start position and does not
        // fall. The rocket smoke is shown again.
        transform.position = startPosition;
        SantaRb.gravityScale = 0;
        SantaRb.velocity = Vector2.zero;
        Parachute.gameObject.SetActive(false);
        RocketSmoke.gameObject.SetActive(true);
    }
    private void Update()
    {
        // the click that brought Santa on screen is not a launch click
        if (Input.GetMouseButtonDown(0) && Time.time > startTime)
        {
            launchClicked = true;
        }

        // Runs once, when both bars are empty or the parachute is open: isImune guards the coin
        // bonus and also blocks pickups and the boost handler. After that, every frame returns
        // here.
        if ((jetPack.jetPackBar.precentage <= 0 && jetPack.boostBar.precentage <= 0) || parachuteIsOpen)
        {
            if (!isImune)
            {
                isImune = true;
                //calculate coins from distance
                CalcBonusCoins();
            }
            return;
        }
        if (launchDone && !defeat && (jetPack.boostBar.precentage > 0))
        {
            // While the button is held, boost bar is spent every frame and the shake restarts from
            // the current pose.
            if (Input.GetMouseButton(0))
            {
                boost = true;

                if (SoundEvent != null)
                {
                    SoundEvent.Invoke(0, false);
                }

                rocketFlyBoost = originalBoost + riseBoostValue;
                RocketSmoke.gameObject.SetActive(true);
                jetPack.boostBar.precentage -= jetPack.boostBarDecreaseValue;
                SantaRb.velocity = new Vector3(0, rocketFlyBoost);

                ShakeSanta();
            }

            if (Input.GetMouseButtonUp(0))
            {
                boost = false;
                if (SoundEvent != null)
                {
                    SoundEvent.Invoke(0, true);
                }
                if (jetPack.boostBar.precentage > 0 && jetPack.jetPackBar.precentage <= 0 && RocketSmoke.gameObject.activeSelf)
                {
                    RocketSmoke.gameObject.SetActive(false);
                }
                temp_shake_intensity = 0;

                rocketFlyBoost = originalBoost;

                currentYposition = gameObject.transform.position.y;

                minYposition = currentYposition - minYposition;
            }

            if (temp_shake_intensity > 0)
            {
                transform.position = originPosition + Random.insideUnitSphere * temp_shake_intensity;
                transform.rotation = new Quaternion(
                    originRotation.x + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                    originRotation.y,
                    originRotation.z,
                    originRotation.w);
                temp_shake_intensity -= shake_decay;
            }

        }


        // Once both bars are empty, every frame asks the listener to stop sounds and hides the
        // smoke.
        if (jetPack.jetPackBar.precentage <= 0 && jetPack.boostBar.precentage <= 0)
        {
            if (SoundEvent != null)
            {
                SoundEvent.Invoke(0, true);
            }
            if (RocketSmoke.gameObject.activeSelf)
            {
                RocketSmoke.gameObject.SetActive(false);
            }

        }
    }

    private void CalcBonusCoins()
    {
        // Measures from startPosition to the point (0, current y). Starting at (0, -5) and now at
        // y 45 gives 50, which adds 25 coins. Convert.ToInt32 rounds to the nearest whole number,
        // with ties going to the even one.
        float travelDistance = Vector3.Distance(startPosition, new Vector3(0, transform.position.y));

        jetPack.CoinNumber.currentNumber += System.Convert.ToInt32(travelDistance / 2);
    }

    private void FixedUpdate()
    {


        if (launched && !parachuteIsOpen)  // rotation and position
        {

            // Only x follows the mouse: the target keeps Santa's own y, and each step moves
            // moveSpeed of the gap, which is 0.4% with the default.
            Vector3 moveSanta = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, transform.position.y));
            moveSanta.z = 0;
            transform.position = Vector3.Lerp(transform.position, moveSanta, moveSpeed);

            Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            dir.Normalize();

            // The angle toward the mouse is clamped to 60–120 degrees and then shifted by -90, so
            // the tilt stays within ±30 degrees. A mouse straight above gives 0, and a mouse level
            // to the right gives -30.
            float zAxis = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            zAxis = Mathf.Clamp(zAxis, 60f, 120f);
            Quaternion rotateSanta = Quaternion.Euler(0f, 0f, zAxis - 90);

            transform.rotation = Quaternion.Lerp(transform.rotation, rotateSanta, Time.deltaTime * smooth);
        }

        if (defeat)
        {
            RocketSmoke.gameObject.SetActive(false);
            // The parachute opens once, on the first physics step after defeat in which Santa
            // falls faster than 35 units per second. That step zeroes velocity, sets a weak
            // gravity, shows the parachute and stops the camera following on y.
            if (SantaRb.velocity.y < -35 && !parachuteIsOpen)
            {
                cam.followOnY = false;
                transform.eulerAngles = Vector3.zero;
                if (!parachuteIsOpen)
                {
                    SantaRb.velocity = Vector2.zero;
                }
                SantaRb.gravityScale = 0.08f;
                if (!Parachute.gameObject.activeSelf)
                {
                    Parachute.gameObject.SetActive(true);
                }
                RocketSmoke.gameObject.SetActive(false);
                Santa.setCurrentChildIndex(1);
                parachuteIsOpen = true;
            }

            return;
        }


        if ((jetPack.jetPackBar.precentage <= 0 && jetPack.boostBar.precentage <= 0))
        {
            defeat = true;
            boost = false;
        }

        // With jetpack fuel gone, holding boost returns here so that the boost velocity set in
        // Update is kept. Otherwise gravity 2 pulls Santa down, and returning skips the velocity
        // overwrite at the end.
        if (jetPack.jetPackBar.precentage <= 0)
        {
            if (boost)
            {
                return;
            }
            if (SoundEvent != null)
            {
                SoundEvent.Invoke(0, true);
            }
            RocketSmoke.gameObject.SetActive(false);
            SantaRb.gravityScale = 2;
            return;
        }
        else
        {
            // The first click starts the launch with cannonStartBoost. From cannonStartBoost 30
            // and originalBoost 10, the 0.5 steps below take 40 physics steps to reach launchDone.
            if ((Input.GetMouseButtonDown(0) || launchClicked) && !launched)
            {
                if (SoundEvent != null)
                {
                    SoundEvent.Invoke(3, false);
                }

                jetPack.Init();
                rocketFlyBoost = jetPack.cannonStartBoost;
                launched = true;

            }

            if (launched)
            {
                if (SoundEvent != null)
                {
                    SoundEvent.Invoke(0, false);
                }
                rocketFlyBoost -= 0.5f;
                if (rocketFlyBoost <= originalBoost)
                {
                    launchDone = true;
                    rocketFlyBoost = originalBoost;
                }
            }
        }

        // The follow camera is enabled once Santa rises to y -2.5 or higher.
        if (transform.position.y >= -2.5f)
        {
            cam.enabled = true;
        }
        if (launched)
            SantaRb.velocity = new Vector3(0, rocketFlyBoost);
    }

    void ShakeSanta()
    {
        // Records the pose the shake jitters around and restarts the intensity at full strength.
        originPosition = transform.position;
        originRotation = transform.rotation;
        temp_shake_intensity = shake_intensity;
    }
}
