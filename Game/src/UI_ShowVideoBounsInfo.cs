/*
 * Each frame, shows how many rewarded-video claims of the chosen kind are left and how much one
 * claim grants. The number left is ten minus the count already claimed in the player's per-day
 * data, so 3 gold claims leave 7. Gold grants 100 per claim and the other kinds grant 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShowVideoBounsInfo : MonoBehaviour {
	public enum ShowType
	{
		Gold,
		Diamond,
		Moves,
		Energy
	}
	public Text countText;
	public Text getCountText;
	public ShowType showType = ShowType.Diamond;
	void Update()
	{
		int left = 0;
		int getCount = 0;
		switch (showType) {
		case ShowType.Gold:
			left = 10 - PlayerDataManager.inter.playerNewDayData.videoGetGold;
			getCount = 100;
			break;
		case ShowType.Diamond:
			left = 10 - PlayerDataManager.inter.playerNewDayData.videoGetDiamond;
			getCount = 1;
			break;
		case ShowType.Moves:
			left = 10 - PlayerDataManager.inter.playerNewDayData.videoGetMoves;
			getCount = 1;
			break;
		case ShowType.Energy:
			left = 10 - PlayerDataManager.inter.playerNewDayData.videoGetEnergy;
			getCount = 1;
			break;
		}
		// countText may be left unassigned, but getCountText is written without a check.
		if (countText != null)
			countText.text = left.ToString ();

		getCountText.text = "X" + getCount;
	}
}
