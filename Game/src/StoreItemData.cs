using System;
using UnityEngine;

/// <summary>
/// A store row: Coin rows buy count boosters for price gold; Money rows give count coins, through
/// the goods Uid, or through a rewarded video when Uid is empty.
/// </summary>
[Serializable]
public class StoreItemData
{
    public enum StoreItemBuyType
    {
        Coin,
        Money
    }

    public string name;
    public StoreItemBuyType buyType;
    public int price;
    public string priceString;
    public ShootingGameBooster booster;
    public int count;
    public string Uid = string.Empty;
    public Sprite icon;
    public float iconSize = 1f;
}
