/*
 * Drives a locomotive from its start station to the station whose color index it was given.
 * TrainStart, called by Station, makes the train solid, sets its facing and spawns a random number
 * of trailers over time; from then on Update moves it and destroys it if the muzzle leaves the
 * rail. Crashes with trailers, with moving trains or with a rival train on the same junction call
 * DestroyAll, which raises OnDefeat for the trailers and the station. The back and action buttons
 * appear after the last trailer and reverse, pause or resume the train and its trailers together.
 */
using EduUtils.Events;
using EduUtils.Visual;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Train : MonoBehaviour
{
    public AudioSource trainWhistle;


    public Transform Muzzle;
    public Trailer Trailer;
    public ParticleSystemCleaner ExplosionFX;
    public Transform BackButton;
    public ObjectSequence ActionButton;

    public float moveSpeed;

    [ReadOnly]
    public bool moving;
    private float fixedSpeed;

    [ReadOnly]
    public int maxTrailers;
    public int min;
    public int max;

    public float waitDelay;

    [ReadOnly]
    public bool movingBack;

    [ReadOnly]
    public int totalMoney;

    BoxCollider2D coll;


    public bool goodWay;

    public float soundEffectDelay;

    public event UnityAction OnDefeat;

    Vector3 startPosition;

    List<Trailer> allTrailers;
    int destinationIndex = -1;

    private void Start()
    {
        coll = Muzzle.GetComponent<BoxCollider2D>();
        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += TrainCollision;
        gameObject.GetOrAddComponent<ColliderEventSystem>().ColliderEntered += OnTrainEnter;

        BackButton.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += OnBackButtonClick;
        ActionButton.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += OnActionButtonClick;

        BackButton.gameObject.SetActive(false);
        ActionButton.gameObject.SetActive(false);

        // Start runs when StartTrain first activates the train, so trailers later spawn at this
        // position.
        startPosition = transform.position;
        fixedSpeed = moveSpeed;
    }

    /// <summary>
    /// Solid collisions occur only after TrainStart turns the capsule from a trigger into a solid
    /// collider. Hitting any trailer ends both trains; hitting another train does so only if that
    /// train is moving.
    /// </summary>
    private void OnTrainEnter(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (!moving)
        {
            return;
        }

        if (other.tag == "trailer")
        {
            Debug.Log("Destroed by trailer");
            other.GetComponent<Trailer>().mainTrain.DestroyAll();
            DestroyAll();
        }
        else if (other.tag == "train")
        {
            if (other.GetComponent<Train>().moving)
            {
                Debug.Log("Destroed by train");
                DestroyAll();
            }
        }
    }

    public void DestroyAll()
    {
        moveSpeed = 0;
        // Subscribed trailers poof and destroy themselves, and the station plays its explosion,
        // before the train is removed.
        OnDefeat?.Invoke();
        // a train that has already arrived only takes its wagons with it
        if (this == null)
        {
            return;
        }
        Instantiate(ExplosionFX, transform.position, Quaternion.identity);
        foreach (var item in allTrailers)
        {
            item.DestroyMe();
        }
        Destroy(gameObject);
    }

    private void OnActionButtonClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // The action button's current child is a two-state sequence: state 1 means paused and
            // state 0 means moving forward at fixedSpeed.
            var ch = target.CurrentChild.GetComponent<ObjectSequence>();

            ch.setCurrentChildIndex(ch.CurrentChildIndex == 0 ? 1 : 0);
            if (ch.CurrentChildIndex == 1)
            {
                moveSpeed = 0;
                foreach (var item in allTrailers)
                {
                    item.DoPause();
                }
            }
            else
            {
                movingBack = false;
                moveSpeed = fixedSpeed;
                foreach (var item in allTrailers)
                {
                    item.Play();
                }
            }
        }
    }

    public void StopAll()
    {
        // Forcing state 1 keeps the button in step with the stop, so the next click resumes.
        ActionButton.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
        moveSpeed = 0;

        foreach (var item in allTrailers)
        {
            item.DoPause();
        }
    }

    private void Update()
    {
        if (!moving)
        {
            return;
        }

        // Only the muzzle box, angled at 1 degree, is checked for a rail. An empty result leaves
        // goodWay as it was on the last frame.
        var overlap = Physics2D.OverlapBoxAll(Muzzle.position, new Vector2(coll.size.x, coll.size.y), 1);
        foreach (var item in overlap)
        {
            if (item.tag == "rail")
            {
                 goodWay = true;
                break;
            }
            else
            {
                goodWay = false;
            }
        }

        if (!goodWay)
        {
            // Destroy takes effect at the end of the frame, so the whistle and movement code below
            // still runs this frame.
            Instantiate(ExplosionFX, transform.position, Quaternion.identity);
            OnDefeat?.Invoke();
            Destroy(gameObject);
        }

        soundEffectDelay -= Time.deltaTime;
        if (soundEffectDelay <=0)
        {
            trainWhistle.Play();
            soundEffectDelay = 20;
        }

        if (movingBack)
        {
            transform.Translate(-Vector3.right * Time.deltaTime * moveSpeed);
        }
        else
        {
            transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
        }
    }

    private void OnBackButtonClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // Only the direction flips, so a paused train stays paused until the action button
            // resumes it.
            movingBack = true;

            foreach (var item in allTrailers)
            {
                item.back = true;
            }
        }
    }

    private void TrainCollision(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.name.Contains("gara"))
        {
            var st = other.GetComponent<Station>();
            if (st.spawnedTrain != this)
            {
                st.button.gameObject.SetActive(false);
                st.canStart = false;
            }
        }

        if (other.name.Contains("point"))
        {
            if (other.transform.parent.GetComponent<Shape>())
            {
                var shape = other.transform.parent.GetComponent<Shape>();


                // The first train on a shape claims it. If a different train arrives while that
                // claim stands, the shape blinks and both trains are destroyed.
                if (shape.overlapTrain == null)
                {
                    shape.overlapTrain = this;
                }
                else
                {
                    if (shape.overlapTrain != this)
                    {
                        shape.DoBlink();
                        shape.overlapTrain.DestroyAll();
                        DestroyAll();
                        Debug.Log("Bad way...destroy!");
                    }
                }
                // This still runs after a crash above because Destroy is deferred, and it may
                // reroute the junction.
                shape.GetCurrentPoint(other.transform);
            }
        }

        if (other.name.Contains("Final"))
        {
            Station Endstation = other.transform.parent.GetComponent<Station>();
            if (Endstation.pancardColorIndex == destinationIndex)
            {
                // Arrival counts only at the Final trigger of the matching color. Trailers still
                // behind the train reach it later and remove themselves there.
                Endstation.ArrivedDone(this);
                moveSpeed = 0;
                Destroy(gameObject);
            }
        }
    }

    public void GetCurrentStation(Station EndStation)
    {
        ActionButton.setCurrentChildIndex(EndStation.pancardColorIndex);
        GetComponent<ObjectSequence>().setCurrentChildIndex(EndStation.pancardColorIndex);
    }

    public void TrainStart(string orientation, int stationIndex, int money)
    {
        totalMoney = money;

        moving = true;
        destinationIndex = stationIndex;

        GetComponent<CapsuleCollider2D>().isTrigger = false;
        if (orientation == "RIGHT")
        {
            transform.rotation = Quaternion.identity;
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }

        // Random.Range with ints excludes max, and the loop creates maxTrailers + 1 trailers: min
        // 2 and max 5 give 3 to 5 trailers.
        maxTrailers = Random.Range(min, max);


        StartCoroutine(StartMoveTrailers());

    }

    IEnumerator StartMoveTrailers()
    {

        
        allTrailers = new List<Trailer>();
        // With a waitDelay of 0.5 and three trailers, the buttons appear after 0.5 + 3 × 1.0 = 3.5
        // s.
        yield return new WaitForSeconds(waitDelay);

        for (int i = 0; i <= maxTrailers; i++)
        {
            yield return new WaitForSeconds(waitDelay);
            var tr = Instantiate(Trailer, startPosition, Quaternion.identity);
            tr.transform.parent = transform.parent;
            // Each trailer copies the train's color, rotation, direction and current speed at the
            // moment it is created.
            tr.GetComponent<ObjectSequence>().setCurrentChildIndex(ActionButton.CurrentChildIndex);
            tr.DoStart(transform.rotation, movingBack, moveSpeed, this, destinationIndex);
            allTrailers.Add(tr);
            yield return new WaitForSeconds(waitDelay);
        }

        BackButton.gameObject.SetActive(true);
        ActionButton.gameObject.SetActive(true);

        // Flagging the last trailer lets stations and shapes tell when the whole train has passed.
        allTrailers[allTrailers.Count - 1].isLastTrailer = true;
    }
}
