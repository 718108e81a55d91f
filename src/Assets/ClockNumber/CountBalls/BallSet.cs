/*
 * Picks a random count from 1 to balls.Length and shows only the first currentBalls balls, hiding
 * the rest.
 */
using UnityEngine;

public class BallSet : MonoBehaviour
{
    public GameObject[] balls;
    [ReadOnly]
    public int currentBalls;
    public void SetBallsNumber()
    {
        currentBalls = Random.Range(1, balls.Length + 1);
        for (int i = 0; i < balls.Length; i++)
        {
            balls[i].SetActive(i < currentBalls);
        }
    }
}
