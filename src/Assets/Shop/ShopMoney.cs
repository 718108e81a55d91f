/*
 * Data for a clickable denomination: its value and whether it counts toward bani or lei.
 * ShopMoneyEvent delivers mouse events typed as ShopMoney.
 */
using EduUtils.Events;
using UnityEngine;

public class ShopMoney : MonoBehaviour
{
    public int value = 0;
    public bool bani = false, lei = false;
}

public class ShopMoneyEvent : GenericMouseEvent<ShopMoney>
{
}
