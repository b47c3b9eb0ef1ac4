/*
 * Reacts to GameController status changes. On level completion it runs a timed sequence that hides
 * the HUD, shows the completion screen and then the level-up window. On a loss it swaps the HUD
 * for the lose screen at once. In a battle game, either outcome first shows an interstitial ad if
 * one is ready and clears Global.IsButtle, and a completed ad view is reported as an impression
 * event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DefaultNamespace;
using Advertising.Enums;

public class UI_GamingUIManager : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        if (GameController.instance == null)
        {
            // Without a controller there are no status events to follow, so the object switches
            // itself off.
            gameObject.SetActive(false);
            Debug.LogError("GameController does not exist!");
            return;
        }

        GameController.instance.onGameStatusChange += OnGameStatusChange;
    }

    private void OnGameStatusChange(GameController.GameStatus changeStatus)
    {
        switch (changeStatus)
        {
            case GameController.GameStatus.LevelComplete:
                // IsButtle is cleared whether or not an ad was ready, so at most one ad is tried
                // per battle result.
                if (Global.IsButtle)
                {
                    if (Ads.Instance.Advertise.Controller.Interstitial().IsReady())
                    {
                        Ads.Instance.Advertise.Controller.Interstitial().Show(SendAnalitic);
                    }

                    Global.IsButtle = false;
                }

                StartCoroutine(LevelComplete());
                break;
            case GameController.GameStatus.LevelLose:
                if (Global.IsButtle)
                {
                    if (Ads.Instance.Advertise.Controller.Interstitial().IsReady())
                    {
                        Ads.Instance.Advertise.Controller.Interstitial().Show(SendAnalitic);
                    }

                    Global.IsButtle = false;
                }

                UI_GameUI.instance.Hide();
                UI_LevelLoseUI.instance.Show();
                break;
        }
    }

    private void SendAnalitic(Result result)
    {
        // Only a Completed result sends the event, and the place is reported as Level_Complete for
        // both the complete and the lose paths.
        if (result == Result.Completed)
        {
            var dictionary = new Dictionary<string, object>();
            dictionary.Add("ad_place", "Level_Complete");
            Ads.Instance.SendEvent("ad.impression.interstitial", dictionary);
        }
    }

    private IEnumerator LevelComplete()
    {
        // The waits of 0.4, 0.6 and 0.4 seconds hide the HUD 0.4 s after the status change, show
        // the completion screen at 1.0 s and open the level-up window at 1.4 s.
        yield return new WaitForSeconds(0.4f);
        UI_GameUI.instance.Hide();

        yield return new WaitForSeconds(0.6f);
        UI_LevelCompleteUI.instance.Show();

        yield return new WaitForSeconds(0.4f);
        UI_LevelUpUI.instance.ShowWindow();
    }
}
