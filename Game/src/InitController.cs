/*
 * Prepares the app at launch: it keeps the screen awake, caps the frame rate at 60 and scales down
 * oversized screens, then starts the data managers and sends the game to the "Level" scene through
 * the loading scene. On every second launch, it also shows an interstitial ad if one is ready.
 */
using System.Collections.Generic;
using Advertising.Enums;
using DefaultNamespace;
using UnityEngine;

public class InitController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        // The long side is capped at 1080 in portrait and 1920 in landscape. For example, a
        // 1440x3120 screen becomes 1080x2340.
        int maxX = 1080;
        if (Screen.width > Screen.height)
        {
            maxX = 1920;
        }

        if (Screen.width > maxX)
        {
            int y = (int) (Screen.height * 1.0f / Screen.width * maxX);
            Screen.SetResolution(maxX, y, true);
        }

        TimeManager.inter.Init();
        PlayerDataManager.inter.Init();

        // Unity's SceneManager.LoadScene finishes on the next frame, so the rest of Start still
        // runs in this scene.
        LoadSceneController.LoadScene("Level");
        GameSettingController.inter.Init();
        Global.StartGameCount++;
        int startGameCount = Global.StartGameCount;
        // The counter is raised before the check, so the ad is shown on the 2nd, 4th and later
        // even-numbered launches.
        if (startGameCount > 0 && startGameCount % 2 == 0 && Ads.Instance.Advertise.Controller.Interstitial().IsReady())
        {
            Ads.Instance.Advertise.Controller.Interstitial().Show(SendAnalitic);
        }
    }
    
    /// <summary>
    /// The impression is reported only when the ad finished with Result.Ok.
    /// </summary>
    private void SendAnalitic(Result result)
    {
        if (result == Result.Ok)
        {
            var eventParams = new Dictionary<string, object>();
            eventParams.Add("ad_place", "each_2gamestart");
            Ads.Instance.SendEvent("ad.impression.interstitial", eventParams);
        }
    }

    /// <summary>
    /// Editor context-menu action that deletes every PlayerPrefs key, including the saved operating
    /// type.
    /// </summary>
    [ContextMenu("Удалить сохранения")]
    public void DeleteSeves()
    {
        PlayerPrefs.DeleteAll();
    }
}
