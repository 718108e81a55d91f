/*
 * On Init, shows the child of numberSequence whose index is buttonNumber.
 */
using UnityEngine;

public class ButtonCountBallsGame : MonoBehaviour
{
    public EduUtils.Visual.ObjectSequence numberSequence;
    public int buttonNumber;
    public void Init()
    {
        numberSequence.setCurrentChildIndex(buttonNumber);
    }
}
