/*
 * Shakes the object sideways and destroys it 1.1 seconds after its updates begin.
 */
using DG.Tweening;
using UnityEngine;

public class ExcavatorRailDestroy : MonoBehaviour
{
    float destroyDelay = 1.1f;
    public void DoAnim()
    {
        // Moves +0.2, −0.4, then +0.2 along x over one second, ending at the start position before
        // the destroy.
        transform.DOMoveX(transform.position.x + 0.2f, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
        {
            transform.DOMoveX(transform.position.x - 0.4f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DOMoveX(transform.position.x + 0.2f, 0.25f).SetEase(Ease.Linear);
            });
        });
    }

    void Update()
    {
        destroyDelay-= Time.deltaTime;
        if(destroyDelay<=0)
        {
            Destroy(gameObject);
        }
    }
}
