/*
 * Lets the player buy upgrades for the three bars with the shown currency, and reports each button
 * press and the closing of the shop. Each purchase adds the item's price to its bar's percentage
 * and subtracts that price from the currency. Closing the shop hides it and raises
 * OnUpgradeCompllete. Each time the shop is enabled, the price displays are refreshed.
 */
using System.Diagnostics.Contracts;
using UnityEngine;
using UnityEngine.Events;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Events;

public class SantaShop : MonoBehaviour
{
    public Transform boostBtn;
    public Transform fuelBtn;
    public Transform cannonBtn;
    public Transform CloseButton;

    public event UnityAction OnUpgradeCompllete;

    public ObjectSequenceNumberDisplay Currency;

    public ObjectSequenceNumberDisplay BoostNumber;
    public ObjectSequenceNumberDisplay FuelNumber;
    public ObjectSequenceNumberDisplay CannonNumber;

    public ScalingBar boostBar;
    public ScalingBar fuelBar;
    public ScalingBar cannonBar;

    public int boostPrice;
    public int fuelPrice;
    public int cannonPrice;

    public event UnityAction ButtonClickEvent;
    // Start is called before the first frame update
    void Start()
    {
        boostBtn.gameObject.AddComponent<MouseEventSystem>().MouseEvent += onBoostButtonClick;
        fuelBtn.gameObject.AddComponent<MouseEventSystem>().MouseEvent += onFuelButtonClick;
        cannonBtn.gameObject.AddComponent<MouseEventSystem>().MouseEvent += onCannonButtonClick;
        CloseButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnCloseButtonClick;
    }

    void OnCloseButtonClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            // The shop hides itself before raising the event, so listeners run with the shop
            // already inactive.
            gameObject.SetActive(false);
            if (OnUpgradeCompllete != null)
            {
                OnUpgradeCompllete.Invoke();
            }
        }
    }

    void onCannonButtonClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            Upgrade(cannonBar, cannonPrice);
        }
    }

    void onFuelButtonClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            Upgrade(fuelBar, fuelPrice);
        }
    }

    void onBoostButtonClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN)
        {
            Upgrade(boostBar, boostPrice);
        }
    }

    private void Upgrade(ScalingBar bar, int price)
    {
        // The click sound event fires even when the purchase is refused.
        if (ButtonClickEvent != null)
        {
            ButtonClickEvent.Invoke();
        }

        // A bar at 100 or above takes no more purchases. Below that, one purchase can take the bar
        // past 100.
        if (bar.precentage >= 100)
        {
            return;
        }
        if (Currency.currentNumber >= price)
        {
            // Bar gain equals the price. For example, with currency 30 and price 20, the bar gains
            // 20 and the currency drops to 10.
            bar.precentage += price;
            if ((Currency.currentNumber - price) < 0)
            {
                Currency.setNumber(0);
            }
            else
            {
                Currency.currentNumber -= price;
            }
        }
    }

    /// <summary>
    /// The price labels are reset each time the shop becomes active.
    /// </summary>
    private void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        BoostNumber.setNumber(boostPrice);
        FuelNumber.setNumber(fuelPrice);
        CannonNumber.setNumber(cannonPrice);
    }
}
