using UnityEngine;

public enum ECUS_SCORE
{
    ZERO = 0,
    FULL = 1
}

public enum LevelResult
{
    Failure = 0,
    Success = 1
}

// Base of every game's manager: die ends the game with its result (0 = lost, 1 = won).
public class CusomGameScript : MonoBehaviour
{
    public void die(int result)
    {
        Debug.Log("[die] " + result);
        Application.Quit();
    }

    public void die(ECUS_SCORE score)
    {
        die((int)score);
    }

    public void die(LevelResult result)
    {
        die((int)result);
    }
}
