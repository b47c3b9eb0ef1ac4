/*
 * Walks the arsenal menu in a launched game. The Arsenal tab opens a Rifles page with two cells,
 * and buying the second rifle is refused with too little gold and goes through with enough.
 * Choosing that rifle sets GameController.gunPrefab, and relaunching from the saves that
 * Player.Launch returned restores the choice.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Assert = Xunit.Assert;

namespace PlayTests
{
    public class ArsenalTests
    {
        private static void Tab(UI_ButtonTab.UIType type)
        {
            // Single needs exactly one tab button of that type in the scene and throws otherwise.
            // The click goes through the tab's GUI_Button, as a player's tap would.
            Player.Click(Object.FindObjectsOfType<UI_ButtonTab>().Single(tab => tab.uiType == type).GetComponent<GUI_Button>());
        }

        [Fact]
        public void BuyingNeedsGoldAndTheChosenRifleIsKeptAfterARestart()
        {
            var saves = Player.Launch();
            Tab(UI_ButtonTab.UIType.Arsenal);
            var arsenal = UI_ArsenalManagerUI.instance;
            Assert.True(Player.Shown(arsenal));
            Assert.Equal("Rifles", arsenal.pageNameText.text);
            var cells = arsenal.itemUIRoot.GetComponentsInChildren<UI_Arsenal_ItemUI>();
            Assert.Equal(2, cells.Length);

            // The second rifle costs 500. With 100 gold the purchase is refused with a tip and the
            // gold is left untouched.
            PlayerDataManager.inter.gold = 100;
            Player.Click(cells[1].button);
            Assert.Equal("500", arsenal.buyButton.GetComponentInChildren<Text>().text);
            Player.Click(arsenal.buyButton);
            Assert.True(Player.Shown(UI_TipsUI.instance));
            Assert.Equal("Not enough coins", UI_TipsUI.instance.text.text);
            Assert.Equal(100, PlayerDataManager.inter.gold);

            PlayerDataManager.inter.gold = 600;
            Player.Click(arsenal.buyButton);
            // 600 gold buys the rifle and leaves 100, and the choose button appears.
            Assert.Equal(100, PlayerDataManager.inter.gold);
            Assert.True(Player.Shown(arsenal.chooseButton));
            Player.Click(arsenal.chooseButton);
            Assert.Equal("Gun1", GameController.gunPrefab.name);
            Assert.Equal("Equipped", arsenal.chooseButton.GetComponentInChildren<Text>().text);
            Host.Frame();
            // After a frame only the chosen cell reads Equipped.
            Assert.Equal("Equipped", cells[1].statusText.text);
            Assert.NotEqual("Equipped", cells[0].statusText.text);
            Tab(UI_ButtonTab.UIType.Battle);

            // gunPrefab is cleared before the relaunch, so the rifle that comes back must come
            // from the saves rather than from the static field.
            GameController.gunPrefab = null;
            Player.Launch(saves: saves);
            Assert.Equal("Gun1", GameController.gunPrefab.name);
        }
    }
}
