/*
 * Drives a rocket steered by the mouse. Holding the left button pushes the rocket toward the
 * cursor and burns fuel on a timer, and releasing the button turns gravity on. FixedUpdate checks
 * nearby colliders for "fuel" pads, which refuel a nearly upright rocket, and for the "flag",
 * which ends the level. It also handles running out of fuel and leaving the play area. Failures
 * raise LifeEvent and SoundEvent, and later Reload, which RocketRollGame listens to. The flags
 * gameEnabled, defeat and arrivedDone stop all control.
 */
using UnityEngine;
using UnityEngine.Events;
using EduUtils.Visual;
using EduUtils.Events;

public class RocketFollowController : MonoBehaviour {

	public ObjectSequenceNumberDisplay FuelPrecentageNumber;
	public ParticleSystemCleaner BoomFX;
	public Transform DangerSprite;
	public Transform boost;
	public Rigidbody2D rb;
	public int startFuelIndex;
	/// <summary>
	/// The step added to or removed from the fuel number on each timer tick, used both for burning
	/// and for refuelling.
	/// </summary>
	public int decreaseFuelIndex;
	public float moveSpeed = 0.004f;
	public float maxGravity = 0.1f;
	public bool follow = true;
	public bool gameDone;
	[ReadOnly]public bool gameEnabled;
	public float lookSpeed;
	[ReadOnly]public float flySpeed;
	public float acceptedSpeed;
	/// <summary>
	/// A countdown in seconds that resets to initRate after each tick. Burning and refuelling share
	/// this countdown.
	/// </summary>
	public float decreaseRate;
	/// <summary>
	/// Counts down while the rocket is outside the play area, and delay keeps its starting value.
	/// </summary>
	public float maxDangerDelay;
	public event UnityAction LevelDone;
	public event UnityAction Reload;
	public event UnityAction<int, bool> SoundEvent;
	public event UnityAction LifeEvent;
	float initRate;
	int currentPrecentageNumber;
	bool launched, arrivedDone;
	bool defeat;
	bool hasFuel = true;
	float delay;
	/// <summary>
	/// True while the rocket overlaps a fuel pad or the flag. It is reset only when nothing is
	/// overlapped.
	/// </summary>
	bool done;

	// Use this for initialization
	void Start () {
		FuelPrecentageNumber.setNumber (startFuelIndex);
		initRate = decreaseRate;
		delay = maxDangerDelay;

		gameObject.AddComponent<ColliderEventSystem>().ColliderEntered += RocketFail;
	}

	/// <summary>
	/// A wall is fatal only with no fuel left and no pad touched. Any other tag is fatal with no
	/// fuel or at flySpeed of acceptedSpeed or more. For example, hitting at 2.5 with acceptedSpeed
	/// 2 destroys the rocket.
	/// </summary>
	void RocketFail(ColliderEventSystem eventTarget, Collider2D other) {
		if (defeat || !gameEnabled) {
			return;
		}

		if (other.tag == "wall" && !hasFuel && !done) {
			DestroyOnCollision();
		}

		if (other.tag != "wall") {
			if (!hasFuel) {
				DestroyOnCollision ();
			}
			if (flySpeed >= acceptedSpeed) {
				DestroyOnCollision ();
			}
		}
	}

	/// <summary>
	/// Stops all sound, plays the bad sound and hides the sprite. The explosion's
	/// ParticleSystemDone later calls Revive, which asks the game to reload the level.
	/// </summary>
	void DestroyOnCollision() {
		if (LifeEvent != null) {
			LifeEvent ();
		}
		if (SoundEvent != null) {
			SoundEvent (0, true);
		}
		if (SoundEvent != null) {
			SoundEvent (1, false);
		}
		Debug.Log ("Take life!");
		defeat = true;
		boost.gameObject.SetActive (false);
		flySpeed = 0;
		GetComponent<SpriteRenderer> ().color = Color.clear;
		Instantiate (BoomFX, transform.position, Quaternion.identity).ParticleSystemDone += RocketFollowController_ParticleSystemDone;
	}

	void RocketFollowController_ParticleSystemDone (ParticleSystemEvent target)
	{
		Revive ();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameDone)
        {
            Destroy(gameObject);
            return;
        }
        // The cursor target is found before the gate, and delta points from the rocket to the
        // cursor in world space.
        Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        target.z = 0;
        Vector3 delta = target - transform.position;
        if (arrivedDone || defeat || !gameEnabled)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (hasFuel)
            {
                // A fresh press with fuel removes the leftover velocity, so thrust starts from
                // rest.
                rb.velocity = Vector2.zero;
            }
        }
        if (!hasFuel)
        {
            if (SoundEvent != null)
            {
                SoundEvent(0, true);
            }
        }
		if (Input.GetMouseButton (0) && hasFuel) {
			if(SoundEvent != null) {
				SoundEvent (2, false);
			}
			launched = true;
			// With decreaseRate 0.5 and decreaseFuelIndex 5, each half second held lowers the
			// number by 5, for example from 100 to 95. A result below 0 is not displayed.
			decreaseRate -= Time.deltaTime;
			if (decreaseRate <= 0) {
				decreaseRate = initRate;
				currentPrecentageNumber = FuelPrecentageNumber.currentNumber - decreaseFuelIndex;
				if (currentPrecentageNumber >= 0) {
					FuelPrecentageNumber.setNumber (currentPrecentageNumber);
				}
			}
			follow = true;
			rb.gravityScale = 0;
			if (boost.gameObject.activeSelf == false) {
				boost.gameObject.SetActive (true);
			}
		}
		if (Input.GetMouseButtonUp (0) && hasFuel) {
			follow = false;
			rb.angularVelocity = 0;
			if(SoundEvent != null) {
				SoundEvent (0, true);
			}
			rb.gravityScale = maxGravity;
			boost.gameObject.SetActive (false);
		}

		if (launched && hasFuel && boost.gameObject.activeSelf) {
			flySpeed = rb.velocity.magnitude;
			if (follow) {
				// The force grows with distance: a cursor 4 units away gives a force of 2. When
				// the cursor is straight above, missileDir points down, the angle is −90+90 = 0
				// and the target rotation is upright.
				rb.AddForce (delta * 0.5f);
				Vector3 missileDir = (transform.position - target)/2;
				Quaternion targetRot = Quaternion.AngleAxis (Mathf.Atan2 (missileDir.y, missileDir.x) * Mathf.Rad2Deg + 90, Vector3.forward);
				transform.rotation = Quaternion.Slerp (transform.rotation, targetRot, Time.deltaTime * lookSpeed);
			}
		} 
	}

	void FixedUpdate() {
		if (gameDone) {
			Destroy (gameObject);
			return;
		}
		if (arrivedDone || defeat || !gameEnabled) {
			return;
		}
		Collider2D[] cols = Physics2D.OverlapCircleAll (transform.position, 0.5f);
		foreach (Collider2D col in cols) {
			if (col.tag == "fuel") {
				Debug.Log ("fuel");
				done = true;
				// DeltaAngle maps the rotation to −180..180, so an eulerAngles.z of 355 becomes −5
				// and is within the ±10° refuel range.
				float tilt = Mathf.DeltaAngle (0f, transform.eulerAngles.z);
				if (tilt <= 10f && tilt >= -10f) {
					decreaseRate -= Time.deltaTime;
					if (decreaseRate <= 0) {
						decreaseRate = initRate;
						hasFuel = true;
						// Refuelling adds one step per countdown tick, and a result above 100 is
						// not displayed.
						currentPrecentageNumber = FuelPrecentageNumber.currentNumber + decreaseFuelIndex;
						if (currentPrecentageNumber <= 100) {
							FuelPrecentageNumber.setNumber (currentPrecentageNumber);
						}
					}
				}
			}
			if (col.tag == "flag") {
				Debug.Log ("Flag");
				done = true;
				arrivedDone = true;
				if (SoundEvent != null) {
					SoundEvent (0, false);
				}
				Debug.Log ("LEVEL DONE!");
				if (LevelDone != null) {
					LevelDone ();
				}
			}
		}

		if (cols.Length == 0) {
			done = false;
		}
		// At zero fuel, control is lost and the rocket falls under maxGravity.
		if (FuelPrecentageNumber.currentNumber <= 0) {
			hasFuel = false;
			follow = false;
			rb.gravityScale = maxGravity;
			boost.gameObject.SetActive (false);
		}

		// The play area is x in [−10, 10) and y in [−6, 6].
		if (transform.position.x < -10 || transform.position.x >= 10 || transform.position.y < -6 || transform.position.y > 6) {
			// Leaving the area with no fuel explodes at once, the same as DestroyOnCollision. With
			// fuel left, a warning appears instead.
			if (!hasFuel && !defeat) {
				Debug.Log ("You need to work harder!!!");
				Debug.Log ("No more fuel!");
				if (LifeEvent != null) {
					LifeEvent ();
				}
				if (SoundEvent != null) {
					SoundEvent (0, true);
				}
				if (SoundEvent != null) {
					SoundEvent (1, false);
				}
				Debug.Log ("Take life!");
				defeat = true;
				boost.gameObject.SetActive (false);
				flySpeed = 0;
				GetComponent<SpriteRenderer> ().color = Color.clear;
				Instantiate (BoomFX, transform.position, Quaternion.identity).ParticleSystemDone += RocketFollowController_ParticleSystemDone;
			} else if (!DangerSprite.gameObject.activeSelf) {
				DangerSprite.gameObject.SetActive (true);
			}
			maxDangerDelay -= Time.deltaTime;
			// When the countdown expires, a life is taken and the level reloads without an
			// explosion.
			if (maxDangerDelay <= 0) {
				if (LifeEvent != null) {
					LifeEvent ();
				}
				if (SoundEvent != null) {
					SoundEvent (0, true);
				}
				if (SoundEvent != null) {
					SoundEvent (1, false);
				}
				maxDangerDelay = delay;
				DangerSprite.gameObject.SetActive (false);
				Debug.Log ("Take life");
				Revive ();
            }
        }
        else
        {
            if (DangerSprite.gameObject.activeSelf)
            {
                DangerSprite.gameObject.SetActive(false);
            }
            // Coming back inside hides the warning and restarts the full countdown.
            maxDangerDelay = delay;
        }	
	}

	void Revive() {
		if (Reload != null) {
			Reload ();
		}
	}
}
