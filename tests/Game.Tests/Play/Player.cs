using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PlayTests
{
    // Drives the example's scenes as a player would: starts, clicks, presses and reads the screen.
    internal static class Player
    {
        // A first launch plays the first level by itself; a later one reaches the menu. The billing
        // and ad stand-ins start as a device's would: unpaid, ads ready.
        public static string Launch(bool menu = true, string saves = null)
        {
            saves = saves ?? Directory.CreateTempSubdirectory("play").FullName;
            UnityEngine.Purchasing.UnityPurchasing.CompletePurchases = false;
            Ads.Instance.Advertise.Controller.Video().Ready = true;
            Ads.Instance.Advertise.Controller.Interstitial().Ready = true;
            Scenes.Boot(saves);
            Scenes.Settle();
            if (menu && Object.FindObjectOfType<GameController>() != null)
            {
                Scenes.Boot(saves);
                Scenes.Settle();
            }

            return saves;
        }

        public static T Find<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }

        // Only a button on screen can be pressed.
        public static void Click(Button button, int frames = 5)
        {
            Xunit.Assert.True(Shown(button), button.name + " is not on screen");
            button.onClick.Invoke();
            Host.Frames(frames);
        }

        // Touch scheme: press, hold until aimed, release, and wait for the bullet to land.
        public static void Shoot(float seconds = 2f)
        {
            Host.Pointer(true, new Vector3(540, 960, 0));
            Host.Frames(40);
            Host.Pointer(false, new Vector3(540, 960, 0));
            Host.Frames((int)(seconds / 0.02f));
        }

        public static string Screen()
        {
            return string.Join("|", Widgets.Texts());
        }

        public static bool Shown(Component component)
        {
            return component.gameObject.activeInHierarchy;
        }
    }
}
