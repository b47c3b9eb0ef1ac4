/*
 * Writes one piece of game state, picked by infoType, into a Text label. The value is read from
 * the GameController singleton's level and in-play data. The label is filled in Start and, unless
 * once is set, again every frame. Nothing is written while no controller instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShowGameInfo : MonoBehaviour
{
	public enum InfoType
	{
		Bullet,
		Score,
		BestScore,
		RoundLeft,
		TimeLeft,
		TimeFloatLeft,
		RewardCoin,
		KillInfo,
		RewardExp
	}
	public InfoType infoType = InfoType.Bullet;
	public Text text;
	public bool once = false;
	void Start ()
	{
		ShowInfo ();
	}

	void Update ()
	{
		if (!once)
			ShowInfo ();
	}

	public void ShowInfo ()
	{
		if (GameController.instance == null)
			return;
		switch (infoType) {
		case InfoType.Bullet:
				// Remaining shots are the level's bullet limit minus the shots fired so far. For
				// example, a limit of 10 with 3 fired shows 7.
				text.text = (GameController.instance.gameLevel.bulletLimit - GameController.instance.gamingData.fireCount).ToString();				
			break;
		case InfoType.Score:
				text.text = (GameController.instance.gamingData.gameScore).ToString();
			break;
		case InfoType.BestScore:
				text.text = (GameController.instance.gameLevel.bestScore).ToString();
			break;
		case InfoType.RoundLeft:
				text.text = GameController.instance.gamingData.roundLeft.ToString();
			break;
		case InfoType.TimeLeft:
				text.text = GameController.instance.gamingData.gameTimeLeft.ToString();
			break;
		case InfoType.TimeFloatLeft:
				// Shown with two decimals, so 4.5 becomes "4.50".
				text.text = GameController.instance.gamingData.gameTimeFloatLeft.ToString("0.00");
			break;
		case InfoType.RewardCoin:
			text.text = string.Empty + GameController.instance.gamingData.rewardCoin.ToString ();
			break;
		case InfoType.KillInfo:
			string kill = string.Empty;
				if (GameController.instance.gameLevel.killGoalData.isFixedOrgan) {
					kill = GameController.instance.gameLevel.killGoalData.fixedOrgan.ToString ();
					kill += " ";
				}

				// When the kill goal targets a fixed organ, its ToString text and a space come
				// before the counter, as in "<organ> Kill:2/5". Otherwise the label is only
				// "Kill:2/5".
				text.text = kill + "Kill:" + GameController.instance.gamingData.curKillCout + "/" + GameController.instance.gamingData.maxKillCount;
			break;
		case InfoType.RewardExp:
			text.text = string.Empty + GameController.instance.gamingData.rewardExp;
			break;

		}
	}


}
