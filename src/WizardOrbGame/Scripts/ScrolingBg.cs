/*
 * Scrolls the renderer's main texture along y by scrollSpeed per second. SetSpeed derives that
 * speed as points / 1000, so 250 points scroll 0.25 texture units per second.
 */
using EduUtils;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class ScrolingBg : MonoBehaviour
{
    
    public MonsterGameManager Manager;
    public ObjectSequence BonusSequence;

    public float points;
    [ReadOnly]
    public float scrollSpeed;
    void Update()
    {
        Material material = GetComponent<Renderer>().material;
        Vector2 offset = material.mainTextureOffset + new Vector2(0, Time.deltaTime * scrollSpeed);

        material.mainTextureOffset = offset;
    }

    public void SetSpeed(float count)
    {
        points = count;
        scrollSpeed = points / 1000;
    }
}
