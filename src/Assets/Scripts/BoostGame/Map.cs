using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Gives coins their values once at start and passes the controller's collect and sound events on
/// to this object's own listeners.
/// </summary>
public class Map : MonoBehaviour
{

    //the list of coin
    public ObjectSequence[] Coins;

    //the randomizer for the coin list
    private Randomizer CoinRandom;

    //tap reference-
    public RocketSantaFlyController Santa;

    //each constance define how many coins should be turned the the desired values
    public int currency_1;
    public int currency_10;
    public int currency_50;

    //every time the santa collide with a gift
    public event UnityAction CollectEvent;
    //Play the Santa's sound effect
    public event UnityAction<int, bool> SantaSoundEvent;


    // assigning coin pieces to the randomizer class and attach it to the script
    // and set the value randomly for the assigned number of coins
    void Start()
    {
        //if there are more currency values than coins then launch the error
        if (currency_1 + currency_10 + currency_50 > Coins.Length)
        {
            // Thrown before any value is set, so a scene whose three counts add up to more than
            // the coins on stage fails at start.
            throw new System.Exception("the number of coins is higher than all the coins on the stage");
        }

        //init randomizer
        CoinRandom = new Randomizer(Coins);


        // These subscriptions are made here, so the controller's events reach listeners only after
        // Start has run.
        Santa.CollectedGiftDelegate += Santa_CollectedGiftDelegate;
        Santa.SoundEvent += Santa_SoundEvent;

        //set curency value
        SetCurrencyValue();
    }

    //Play the Santa's sound effect on collect/die that call the parent listner
    private void Santa_SoundEvent(int soundIndex, bool stop)
    {
        // An event with no subscribers is null, and invoking it would throw.
        if (SantaSoundEvent != null)
        {
            SantaSoundEvent(soundIndex, stop);
        }
    }

    //When santa collect something
    private void Santa_CollectedGiftDelegate()
    {
        if (CollectEvent != null)
        {
            CollectEvent();
        }
    }

    //set the value of the currency for each coin
    void SetCurrencyValue()
    {
        // Child index 0, 1 and 2 pick the value shown for currency_1, currency_10 and currency_50
        // in that order.
        for (int i = 0; i < currency_1; i++)
        {
            Coins[CoinRandom.getRandom()].setCurrentChildIndex(0);
        }

        for (int i = 0; i < currency_10; i++)
        {
            Coins[CoinRandom.getRandom()].setCurrentChildIndex(1);
        }

        for (int i = 0; i < currency_50; i++)
        {
            Coins[CoinRandom.getRandom()].setCurrentChildIndex(2);
        }
    }
}
