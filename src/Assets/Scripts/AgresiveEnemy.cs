/*
 * Counts down an action counter on each call and, when it runs out, plays the throw animation,
 * raises the sound event, then a quarter second later spawns an arrow that tweens straight down.
 * Once the arrow lands, ArrowHitDone reports it and the arrow is destroyed. AgresiveEnemyThrow is
 * driven from outside, and Start must run first so the counter's starting value is saved.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class AgresiveEnemy : MonoBehaviour {
    public Transform DangerSign;
    public bool actionOnSpawn;
    public Transform ArrowPrefab;

    public Animator anim;

    public int actionRate; // Monster Atack
    public float vel;

    int initialActionRate;

    public event UnityAction<Transform> ArrowHitDone;

    public event UnityAction MakeThrewSound;

    // Use this for initialization
    void Start() {
        initialActionRate = actionRate;
        if (GetComponent<Animator>() != null) {
            anim = GetComponent<Animator>();
        }
    }

    public void AgresiveEnemyThrow() {
        if (actionOnSpawn) {
            actionOnSpawn = false;
            actionRate = 0;
        }

        actionRate--;

        // With actionRate 3, calls go 2, then 1 (sign shown), then 0 (throw, reset to 3); with
        // actionOnSpawn the first call drops to -1 and throws at once.
        if (actionRate == 1) {
            DangerSign.gameObject.SetActive(true);
        }
        if (actionRate <= 0) {
            actionRate = initialActionRate;
            DangerSign.gameObject.SetActive(false);
            // fac sageata sa se miste pe hartie
            anim.Play("monstru_sulita_arunca");
            // sound
            if (MakeThrewSound != null) {
                MakeThrewSound();
            }
            StartCoroutine(Throw());
        }
    }

    IEnumerator Throw() {
        yield return new WaitForSeconds(0.25f);
        Transform arrow = Instantiate(ArrowPrefab, transform.position, Quaternion.identity);
        // vel is the tween duration in seconds, and every arrow ends at y -3.5 whatever height it
        // starts from.
        arrow.transform.DOMoveY(-3.5f, vel).SetEase(Ease.Linear).OnComplete(delegate () {
            if (ArrowHitDone != null) {
                ArrowHitDone(arrow);
            }
            Destroy(arrow.gameObject);
        });
    }
}
