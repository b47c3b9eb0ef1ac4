/*
 * Shows the two sides of a match: the local player's label, the opponent's name and the elapsed
 * time, with matchingUI visible between Matching and Matched. UI_BattleUI calls these on status
 * changes and updates the time every frame while matching.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Battle_MatchPlayerUI : MonoBehaviour
{
    public Image mPlayerIcon;
    public Text mPlayerName;
    public Image oPlayerIcon;
    public Text oPlayerName;
    public Text matchTimeText;
    public GameObject matchingUI;

    private int matchTime;

    private void Start()
    {
        matchingUI.SetActive(false);
    }

    /// <summary>
    /// 设置匹配时间
    /// </summary>
    /// <param name="setTime"></param>
    public void SetMatchTime(int setTime)
    {
        matchTime = setTime;
        matchTimeText.text = Cyvotor_Tools.TimeString(matchTime, 2);
    }

    public void SetMPlayerData(ShootingPlayer data) 
    {
        // The data argument is not read.
        mPlayerName.text = "Me";//设置为Me
    }

    public void SetOPlayerData(ShootingPlayer data)
    {
        oPlayerName.text = data.playerName;
    }

    /// <summary>
    /// 开始匹配
    /// </summary>
    public void Matching()
    {
        matchingUI.SetActive(true);
    }

    /// <summary>
    /// 匹配完成
    /// </summary>
    public void Matched()
    {
        matchingUI.SetActive(false);
    }
}
