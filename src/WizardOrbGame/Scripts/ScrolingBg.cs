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
        Vector2 offset = GetComponent<Renderer>().material.mainTextureOffset + new Vector2(0, Time.deltaTime * scrollSpeed);

        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }

    public void SetSpeed(float count)
    {
        points = count;
        scrollSpeed = points / 1000;
    }
}
