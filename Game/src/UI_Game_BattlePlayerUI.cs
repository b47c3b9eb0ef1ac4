/*
 * Marks a round as won by colouring that round's trophy yellow; rounds past the trophy array are
 * ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Game_BattlePlayerUI : MonoBehaviour
{
    public Image playerIcon;
    public Image[] trophys;
    public Text playerNameText;
    public Text scoreText;

    public void SetRoundWin(int round)
    {
        if (round < trophys.Length)
            trophys[round].color = Color.yellow;
    }
}
