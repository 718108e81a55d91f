/*
 * Moves one wagon behind a Train along its local x axis, and backwards while back is set. Train
 * calls DoStart as each wagon is created; it sets rotation, speed and destination, subscribes to
 * trigger events and the train's OnDefeat, and OnDestroy drops that subscription. A wagon removes
 * itself when it hits a wall, when it reaches the Final trigger of its destination station, or
 * with a poof when its train is defeated.
 */
using EduUtils;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

public class Trailer : MonoBehaviour
{
    public ParticleSystemCleaner poofFX;
    public bool back = false;
    public bool move = false;
    public float moveSpeed;
    private float fixedSpeed;

    [ReadOnly]
    public Train mainTrain;


    public bool isLastTrailer=false;

    private int destination;
    public void DoStart(Quaternion rot, bool movingBack, float mSpeed, Train train,int dest)
    {
        rot.z = 0;
        transform.rotation = rot;
        destination = dest;

        mainTrain = train;
        back = movingBack;
        move = true;
        moveSpeed = mSpeed;
        fixedSpeed = mSpeed;
        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += Trailer_TriggerEntered;
        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerExited += Trailer_TriggerExited;
        mainTrain.OnDefeat += MainTrain_OnDefeat;
    }

    private void OnDestroy()
    {
        mainTrain.OnDefeat -= MainTrain_OnDefeat;
    }

    private void Trailer_TriggerExited(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.name.Contains("gara"))
        {
            var st = other.GetComponent<Station>();
            // Only the last trailer of this station's own train clears hasTrain, which stops that
            // station's auto-start countdown.
            if (!isLastTrailer || st.spawnedTrain != mainTrain)
            {
                return;
            }

            st.hasTrain = false;

        }
    }

    private void MainTrain_OnDefeat()
    {
        if (mainTrain == null)
        {
            Destroy(gameObject);
            return;
        }

        Instantiate(poofFX, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
    
    private void Trailer_TriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.name.StartsWith("wall"))
        {
            Destroy(gameObject);
        }

        // A wagon backing into a Final trigger halts its whole train. It disappears only at its
        // own destination, which it unblocks through canStart.
        if (other.name.Contains("Final"))
        {
            if (back)
            {
                mainTrain.StopAll();
            }


            var st = other.transform.parent.GetComponent<Station>();
            if (st.pancardColorIndex == destination)
            {
                st.canStart = true;
                Destroy(gameObject);
            }
        }
    }


    public void DoPause()
    {
        move = false;
        moveSpeed = 0;
    }
    public void Play()
    {
        back = false;
        moveSpeed = fixedSpeed;
        move = true;
    }

    public void DestroyMe()
    {
        // Unity's overloaded null check is false once the object is destroyed, so a wagon already
        // removed through OnDefeat is skipped.
        if (this != null)
        {
            Destroy(gameObject);
        }
    }
    private void Update()
    {
        if (!move)
        {
            return;
        }

        if (back)
        {
            // Translate works in local space, so the rotation from DoStart sets the world
            // direction.
            transform.Translate(-Vector3.right * Time.deltaTime * moveSpeed);
        }
        else
        {
            transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
        }
    }

}
