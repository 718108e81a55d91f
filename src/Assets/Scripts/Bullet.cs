using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;

public class Bullet : MonoBehaviour {

    [ReadOnly]
    public bool leftShield;

    public ParticleSystemCleaner PunchFX;

    // Use this for initialization
    void Start() {
        // i think is better to add script at startup that on editor
        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += Bullet_ColliderEntered;
    }

    /// <summary>
    /// The first trigger entry only marks that the bullet has left the shield, and nothing else is
    /// done on it.
    /// </summary>
    void Bullet_ColliderEntered(ColliderEventSystem eventTarget, Collider2D other) {
        if (!leftShield) {
            leftShield = true;
            return;
        }
        // if is not a rock, spawn effect
        if (other.tag != "laser" && !other.name.Contains("cell")) {
            Instantiate(PunchFX, other.transform.position, Quaternion.identity);
        }
        // destory only if is a laser
        if (other.tag == "laser") {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update() {
        // hate to do this, but we need the animation a lot,
        // the animator makes some jumps in the animation that make 
        // difficult to sync with the code that moves the bullet
        // i dont see a better solution at the moment
        Physics2D.IgnoreLayerCollision(8, 8);
        // destory if not worth
        if (transform.position.y < -6) {
            Destroy(gameObject);
        }
    }
}
