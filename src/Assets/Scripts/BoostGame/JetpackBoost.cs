using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

public class JetpackBoost : MonoBehaviour
{
    public SantaShop shop;
    [HeaderAttribute("JETPACK SETUP")]
    public ScalingBar jetPackBar;
    public float jetPackBarDecreaseValue;
    public float jetPackBarIncreaseValue;

    [HeaderAttribute("BOOST SETUP")]
    public ScalingBar boostBar;
    public float boostBarDecreaseValue;
    public float boostBarIncreaseValue;

    [HeaderAttribute("COIN NUMBER SETUP")]
    public ObjectSequenceNumberDisplay CoinNumber;
    public int currentCoinNumber;

    private Tween jetPackTween;


    [HeaderAttribute("DEFAULT SETUP")]
    public float maxCannonBoost;
    public float maxBoostBarDecayRate;
    public float maxFuelBarDecayRate;

    private float defaulDecreaseValue;
    private float defaultBoostDecreaseValue;

    [ReadOnly]
    public float cannonStartBoost;


    void Start()
    {
        defaulDecreaseValue = jetPackBarDecreaseValue;
        defaultBoostDecreaseValue = boostBarDecreaseValue;
    }

    public void Init()
    {
        //we are using a set getter and a get setter in the bracket are the float variable we want to change 
        //and the float value we want to change it to and the decrease value speed
        jetPackTween = DOTween.To(() => getJetPackBarPrecentage(), (x) => { setJetPackBarPrecentage(x); }, 0, jetPackBarDecreaseValue).SetEase(Ease.Linear);
    }

    private float defaultBoost = 30f;
    public void Upgrade()
    {
        //fill the jetpack and boost bars
        jetPackBar.precentage = 100;
        boostBar.precentage = 100;

        //if cannon bar is equal to or higher than maxCannonBoost value then cannonStart boost is the max value


        if (defaultBoost + shop.cannonBar.precentage / 2 >= maxCannonBoost)
        {
            cannonStartBoost = maxCannonBoost;
        }

        //else if the cannon bar + the upgraded value is lower than the max value then cannonStart boost is this
        else
        {
            cannonStartBoost = defaultBoost + shop.cannonBar.precentage / 2;
        }

        //if the jetpack bar decreaser value is the max value then this value is not going to change
        if (defaulDecreaseValue + (shop.fuelBar.precentage / 4) >= maxFuelBarDecayRate)
        {
            jetPackBarDecreaseValue = maxFuelBarDecayRate;
        }
        else
        {
            jetPackBarDecreaseValue = defaulDecreaseValue + (shop.fuelBar.precentage / 4);
        }
        if (defaultBoostDecreaseValue - (shop.boostBar.precentage / 100) <= maxBoostBarDecayRate)
        {
            boostBarDecreaseValue = maxBoostBarDecayRate;
        }
        else
        {
            boostBarDecreaseValue = defaultBoostDecreaseValue - (shop.boostBar.precentage / 100);
        }
    }

    private float getJetPackBarPrecentage()
    {
        return jetPackBar.precentage;
    }
    private void setJetPackBarPrecentage(float v)
    {
        jetPackBar.precentage = v;
    }

    private float getBoostBarPrecentage()
    {
        return boostBar.precentage;
    }
    private void setBoostBarPrecentage(float v)
    {
        boostBar.precentage = v;
    }

    public void OnCoinCollect(int coinValue)
    {
        currentCoinNumber += coinValue;
        CoinNumber.setNumber(CoinNumber.currentNumber + coinValue);
    }

    public void OnCanisterCollect()
    {
        setJetPackBarPrecentage(jetPackBar.precentage + jetPackBarIncreaseValue);
        jetPackTween.Kill();
        float drainDuration = jetPackBarDecreaseValue * jetPackBar.precentage / 100;
        jetPackTween = DOTween.To(() => getJetPackBarPrecentage(), (x) => { setJetPackBarPrecentage(x); }, 0, drainDuration).SetEase(Ease.Linear);
    }

}
