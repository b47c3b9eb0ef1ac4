/*
 * Shows the loading screen. LoadScene stores the target name in a static field and switches to the
 * "Load" scene, whose Start waits 0.7 seconds and then loads the target asynchronously. Meanwhile,
 * the slider follows the load progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadSceneController : MonoBehaviour
{
    AsyncOperation async;

    public Slider slider;
    private float sliderValue;
    private static string loadSceneName = "Level";

    IEnumerator Start()
    {
        // Resetting timeScale ensures the scaled WaitForSeconds cannot stall if an earlier scene
        // paused time.
        Time.timeScale = 1;

        slider.value = 0;
        yield return new WaitForSeconds(.7f);
        async = SceneManager.LoadSceneAsync(loadSceneName);
    }

    private void Update()
    {
        if (async != null)
        {
            sliderValue = async.progress;
        }

        if (sliderValue > slider.value)
        {
            slider.value = sliderValue;
        }
        else
        {
            // When progress is not ahead, the bar creeps up 0.5 per second, so it moves during the
            // 0.7-second wait (up to 0.35) and when the load stalls.
            slider.value += 0.5f * Time.deltaTime;
        }
    }

    public static void LoadScene(string sceneName)
    {
        loadSceneName = sceneName;
        SceneManager.LoadScene("Load");
    }
}
