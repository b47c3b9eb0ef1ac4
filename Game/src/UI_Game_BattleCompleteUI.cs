/*
 * Fills the end-of-battle panel. It counts the rounds each player won over three rounds, marks
 * their trophies, shows the score and picks a title. The winner's panel gets the flash and win
 * marker. The double-coins button shows on a win or a tie and is hidden on a loss. Finally a
 * completion analytics event is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Game_BattleCompleteUI : MonoBehaviour
{
    public UI_Game_BattlePlayerUI mPlayerUI;
    public UI_Game_BattlePlayerUI oPlayerUI;

    public Text titleText;
    public Text scoreText;
    public GameObject flash;
    public GameObject winUI;

    public GameObject X2CoinsButton;

    public void Show()
    {
        int mPlayerScore = 0;
        int oPlayerScore = 0;
        for (int i = 0; i < 3; i++)
        {
            ShootingPlayer.RoundData mRoundData = GameController.mPlayer.GetRoundData(i);
            ShootingPlayer.RoundData oRoundData = GameController.oPlayer.GetRoundData(i);
            // The names are set again on every pass, always to the same values.
            mPlayerUI.playerNameText.text = "Me";
            oPlayerUI.playerNameText.text = GameController.oPlayer.playerName;
            if (mRoundData.isWin)
            {
                mPlayerUI.SetRoundWin(i);
                mPlayerScore++;
            }
            if(oRoundData.isWin)
            {
                oPlayerUI.SetRoundWin(i);
                oPlayerScore++;
            }
        }
        scoreText.text = mPlayerScore + ":" + oPlayerScore;

        // 2:1 is a win, 1:2 a loss, and an equal score such as 1:1 hides the flash.
        if(mPlayerScore != oPlayerScore)
        {
            flash.SetActive(true);
            winUI.SetActive(true);
            if (mPlayerScore > oPlayerScore)
            {
                flash.transform.position = winUI.transform.position = mPlayerUI.transform.position;
                titleText.text = "YOU WIN!";
                X2CoinsButton.SetActive(true);
            }
            else
            {
                flash.transform.position = winUI.transform.position = oPlayerUI.transform.position;
                titleText.text = "YOU LOSE!";
                X2CoinsButton.SetActive(false);
            }
        }
        else
        {
            flash.SetActive(false);
            winUI.SetActive(false);
            titleText.text = "LEVEL THE SCORE";
            X2CoinsButton.SetActive(true);
        }
        
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        // Count is always sent as the constant 5.
        eventData.Add("Count", 5);
        Ads.Instance.SendEvent("Shoot.complete", eventData);
    }
}
