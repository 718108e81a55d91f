using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// One displayed sign or number. SetChair(true) hides it and shows chair; false does the reverse.
/// The chair's own sign sprite is hidden either way.
/// </summary>
public class ChairSign : MonoBehaviour
{

    //the Sprite representing the sign (minus or plus)
    public ObjectSequence sign;

    //Sign given to chair if this sign is to give the chair
    public ChairSign chair;

    //the range for the number if the number is random
    public int minRange;
    public int maxRange;

    //if the number gives a chair or a button
    public bool haveChair;

    /// <summary>
    /// Set only by SetSign, and it equals the child index shown by sign. This is why the managers
    /// can compare pairs by number.
    /// </summary>
    [ReadOnly]
    //number representing the index for the chair or sign sprite
    public int number;
    

    //display sprite for the sign
    public void SetSign(int index)
    {
        //set the sign index
        sign.setCurrentChildIndex(index);

        //set the number
        number = index;
    }

    //set chair active or not
    public void SetChair(bool active)
    {
        //if active 
        if (active)
        {
            //false this object (we dont want the sign)
            gameObject.SetActive(false);

            //true the chair
            chair.gameObject.SetActive(true);

            //false the sign of the chair
            chair.sign.gameObject.SetActive(false);            
        }
        else
        {
            //true this object (we want the sign)
            gameObject.SetActive(true);

            //false the chair
            chair.gameObject.SetActive(false);

            //false the sign of the chair
            chair.sign.gameObject.SetActive(false);
        }
    }
}
