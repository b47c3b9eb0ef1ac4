/*
 * Live battle HUD. Start subscribes to GameController's round and player-change events and sets
 * the player names. Each frame Update shows the sets left, both players' scores for the current
 * round, which panel leads and whose turn it is. The event handlers mark round trophies and replay
 * the turn banner.
 */
using Acme.Localization.Interfaces;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class UI_Game_BattleUI : MonoBehaviour
{
    public UI_Game_BattlePlayerUI mPlayerUI;
    public UI_Game_BattlePlayerUI aiPlayerUI;
    public Transform currentPlayerFlash;
    public Text setText;
    public Text setTime;
    public Text roundText;
    
    private ILocalization _localization;

    [Inject]
    private void Initialize(ILocalization localization)
    {
        _localization = localization;
    }
    
    void Start()
    {
        if (GameController.instance == null)
            return;
        GameController.instance.onBattleRoundUpdate += OnRoundUpdate;
        GameController.instance.onPlayerChange += OnPlayerChanger;
        if (GameController.mPlayer != null)
        {
            mPlayerUI.playerNameText.text = "Me";
        }
        if (GameController.oPlayer != null)
        {
            aiPlayerUI.playerNameText.text = GameController.oPlayer.playerName;
        }
    }

    void Update()
    {
        // Each set uses two shots, one per player, so currentSet counts sets started; the text shows
        // sets left out of 6. With setFireCount 3 it shows 4.
        int currentSet = (int)(GameController.instance.gamingData.setFireCount / 2f) + 1;
        setText.text = (6 - currentSet).ToString();
        ShootingPlayer.RoundData mData = GameController.mPlayer.GetRoundData(GameController.instance.gamingData.roundCount);
        int mScore = 0;
        // GetRoundData can return null, and then that player's score text keeps its last value.
        if (mData != null)
        {
            mScore = mData.score;
            mPlayerUI.scoreText.text = mScore.ToString();
        }

        ShootingPlayer.RoundData oData = GameController.oPlayer.GetRoundData(GameController.instance.gamingData.roundCount);
        int oScore = 0;
        if (oData != null)
        {
            oScore = oData.score;
            aiPlayerUI.scoreText.text = oScore.ToString();
        }

        // The leader's panel moves to the first sibling position, and a tie keeps mine first.
        if (oScore > mScore)
        {
            aiPlayerUI.transform.SetSiblingIndex(0);
        }
        else
        {
            mPlayerUI.transform.SetSiblingIndex(0);
        }

        // The flash sits on the panel of the player whose turn it is.
        if (GameController.mPlayer == GameController.instance.gamingData.currentPlayer)
        {
            currentPlayerFlash.position = mPlayerUI.transform.position;
        }
        else
        {
            currentPlayerFlash.position = aiPlayerUI.transform.position;
        }
    }

    void OnRoundUpdate(int round)
    {
        ShootingPlayer.RoundData mData = GameController.mPlayer.GetRoundData(round);
        ShootingPlayer.RoundData oData = GameController.oPlayer.GetRoundData(round);
        // Each player whose data marks the round as won gets that round's trophy.
        if (mData.isWin)
        {
            mPlayerUI.SetRoundWin(round);
        }
        if(oData.isWin)
        {
            aiPlayerUI.SetRoundWin(round);
        }
    }

    void OnPlayerChanger(ShootingPlayer changePlayer)
    {
        if (changePlayer == GameController.mPlayer)
        {
            roundText.text = _localization.Get("GameUi.You");
        }
        else
        {
            // On the other player's turn the banner reads their name, an apostrophe-s and the
            // localized round word; the tween then replays it.
            roundText.text = GameController.oPlayer.playerName + "'s " + _localization.Get("GameUi.Round");
        }
        roundText.GetComponent<Cyvotor_TweenRuntime>().Play();
    }
}
