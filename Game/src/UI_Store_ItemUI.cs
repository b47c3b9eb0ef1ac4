/*
 * One store row. SetData keeps the item so getData can return it later, and fills the price, icon,
 * name and "X" count labels. SetNewListener passes a click handler to the buy button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Store_ItemUI : MonoBehaviour
{
		public GUI_Button buyButton;
		public Image icon;
		public Image buyIcon;
		public Text price;
		public Text itemName;
		public Text getCount;
		private StoreItemData m_data;

		public StoreItemData getData {
				get {
						return m_data;
				}
		}

		public void SetData (StoreItemData data)
		{
				m_data = data;
				price.text = data.priceString;
				icon.sprite = data.icon;
				// The icon scales a 256×256 base size, so an iconSize of 0.5 gives 128×128.
				icon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (256, 256) * data.iconSize;
				itemName.text = data.name;
				getCount.text = "X" + data.count;
				// Coin items show the coin icon and place the price 14 units to the right, beside
				// it. Money items hide the icon and keep the price at the origin.
				switch (data.buyType) {
				case StoreItemData.StoreItemBuyType.Coin:
						price.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (14, 0);
						buyIcon.gameObject.SetActive (true);
						break;
				case StoreItemData.StoreItemBuyType.Money:
						price.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
						buyIcon.gameObject.SetActive (false);
						break;
				}
		}

		public void SetNewListener (GUI_Button.OnGUI_ButtonEventClick clickEvent)
		{
				buyButton.SetNewListener (clickEvent);
		}

}
