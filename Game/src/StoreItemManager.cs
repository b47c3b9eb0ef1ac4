/*
 * Holds the store's rows as two serializable lists, coin offers and game boosters. The store reads
 * each list through its count and an index lookup, which throws for an index outside the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store's rows: coin offers and game boosters.
/// </summary>
public class StoreItemManager : ScriptableObject
{
    public StoreItemList coinDatas = new StoreItemList();
    public StoreItemList gameBoosterDatas = new StoreItemList();

    [Serializable]
    public class StoreItemList
    {
        public List<StoreItemData> items = new List<StoreItemData>();

        public int itemCount
        {
            get { return items.Count; }
        }

        public StoreItemData GetItemData(int index)
        {
            return items[index];
        }
    }
}
