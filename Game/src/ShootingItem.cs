using UnityEngine;

/// <summary>
/// What the arsenal items (gun, scope, bullet) share. Ownership is saved under "Item:" + name; an item
/// without a price is owned from the start.
/// </summary>
public class ShootingItem : MonoBehaviour
{
    public Sprite icon;
    public int price;
    public GameObject uiModel;

    public bool isUnlock { get; private set; }

    public void Load()
    {
        isUnlock = price <= 0 || PlayerPrefs.GetInt("Item:" + name + ":Unlock") == 1;
    }

    public void Unlock()
    {
        isUnlock = true;
        PlayerPrefs.SetInt("Item:" + name + ":Unlock", 1);
    }
}
