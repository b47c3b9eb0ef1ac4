/*
 * Shows the on-screen aim and fire buttons only when the game setting selects button controls, and
 * checks this once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameOperatingUI : MonoBehaviour
{
    public GameObject buttonUI;

    void Start()
    {
        switch(GameSettingController.inter.gameOperatingType)
        {
            case GameOperatingType.Touch:
                buttonUI.SetActive(false);
                break;
            case GameOperatingType.Button:
                buttonUI.SetActive(true);
                break;
        }
    }

    void Update()
    {
    }
}
