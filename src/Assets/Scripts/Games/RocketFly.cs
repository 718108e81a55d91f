/*
 * Moves a rocket along local x by maxFlyDistance over flySpeed seconds, then explodes it.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Events;

public class RocketFly : MonoBehaviour
{
    public float maxFlyDistance;
    public float flySpeed;
    public Transform RocketFire;
    public ParticleSystemCleaner ExplosionFX;
    public bool destroyed = false;



    public void Fly()
    {
        RocketFire.gameObject.SetActive(true);
        Vector3 flyEnd = new Vector3(transform.position.x + maxFlyDistance, transform.position.y, 0);
        transform.DOLocalMoveX(flyEnd.x, flySpeed).SetEase(Ease.Linear).OnComplete(DestroyRocket);
    }

    public void DestroyRocket()
    {
        // destroyed is set before the 0.3 second delayed Destroy, giving FlyingBirdGame's Update
        // frames in which to see it.
        destroyed = true;
        Instantiate(ExplosionFX, transform.position, Quaternion.identity);
        Destroy(gameObject, 0.3f);
    }



}
