/*
 * Plays the main menu end to end through Player and Host. Each test launches with a fresh or
 * reused save directory, clicks widgets, advances frames, and then checks text, visibility,
 * statics and the active scene. Player.Launch returns its save directory, and passing it to a
 * later launch restarts the game on the same saves. Tests use that to check that gold, levels or
 * the nickname survive a restart. Frame counts after clicks give delayed UI, scene loads and
 * purchases time to finish before the asserts run.
 */
using System.Linq;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Assert = Xunit.Assert;
using Tab = UI_ButtonTab.UIType;

namespace PlayTests
{
    public class MenuTests
    {
        // The selected tab is kept in a static, so every test picks its own.
        private static void Show(Tab type)
        {
            // First throws if the group holds no button of that type. The click goes through
            // Player.Click, which first asserts that the button is on screen.
            var group = Player.Find<UI_ButtonTabGroup>();
            Player.Click(group.buttons.First(b => b.uiType == type).GetComponent<GUI_Button>());
        }

        /// <summary>
        /// Reads a member by name through Widgets.Get, so private fields can be checked. The cast
        /// throws if the member is not a T.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)Widgets.Get(owner, name);
        }

        private static string Scene()
        {
            return SceneManager.GetActiveScene().name;
        }

        [Fact]
        public void TopBarShowsNameGoldAndLevelAndFiveWinsAskForARating()
        {
            // Nothing is counted yet, so the rate window is still hidden 40 frames after the first
            // launch.
            var saves = Player.Launch();
            Host.Frames(40);
            Assert.False(Field<GameObject>(Player.Find<Rate_Us_UI>(), "_window").activeSelf);

            // These are set before relaunching on the same saves. 250 experience is expected to
            // read as level 2, with 150 of 200 toward the next level.
            PlayerDataManager.inter.gold = 1234;
            PlayerDataManager.inter.exp = 250;
            Global.WinLevelsCount = 5;
            Player.Launch(true, saves);
            var top = Player.Find<UI_MainTopUI>();
            Assert.Equal("Player", Field<Text>(top, "_playerNameText").text);
            Assert.Equal("1234", top.goldText.text);
            Assert.Equal("2", top.levelText.text);
            Assert.Equal("150/200", top.expText.text);
            var rate = Player.Find<Rate_Us_UI>();
            // Five wins make the rate window appear, but only after a delay: it is hidden right
            // after launch and shown with its mask 30 frames later.
            Assert.False(Field<GameObject>(rate, "_window").activeSelf);
            Host.Frames(30);
            Assert.True(Field<GameObject>(rate, "_window").activeSelf);
            Assert.True(Field<GameObject>(rate, "_masck").activeSelf);
        }

        [Fact]
        public void TabsShowTheirScreenAndHideTheOldOne()
        {
            Player.Launch();
            Show(Tab.Battle);
            Assert.True(Player.Shown(UI_BattleUI.instance));
            Show(Tab.Store);
            Assert.True(Player.Shown(UI_StoreManagerUI.instance));
            Assert.False(Player.Shown(UI_BattleUI.instance));
            Assert.Equal(Tab.Store, Player.Find<UI_ButtonTabGroup>().currentButtonID);

            // Clicking the Hunt tab changes nothing on screen: the store stays shown and the hunt
            // screen stays hidden.
            Show(Tab.Hunt);
            Assert.True(Player.Shown(UI_StoreManagerUI.instance));
            Assert.False(Player.Shown(UI_HuntUI.instance));

            Show(Tab.GameLevel);
            Assert.True(Player.Shown(UI_GameLevelListUI.instance));
            Assert.False(Player.Shown(UI_StoreManagerUI.instance));
            // The top bar's coin button opens the store from another tab and hides the level list,
            // the same as the Store tab does.
            Player.Click(Player.Find<UI_MainTopUI>().moreCoinButton);
            Assert.True(Player.Shown(UI_StoreManagerUI.instance));
            Assert.False(Player.Shown(UI_GameLevelListUI.instance));
        }

        [Fact]
        public void LevelListPlaysAnUnlockedLevelAndAVideoUnlocksTheLockedOne()
        {
            var saves = Player.Launch();
            // Three stars and an unlock on the first two levels of group 0 leave level three as
            // the newest open level, which the list selects after the relaunch.
            for (int i = 0; i < 2; i++)
            {
                Scenes.Training.GetGroup(0).GetLevel(i).SetStar(3);
                Scenes.Training.GetGroup(0).GetLevel(i).UnlockNextLevel();
            }

            Player.Launch(true, saves);
            Show(Tab.GameLevel);
            var list = UI_GameLevelListUI.instance;
            var icons = Object.FindObjectsOfType<UI_GameLevel_LevelIcon>();
            // Finds the icon showing a level among those in the scene. First throws if that level
            // is not listed.
            GUI_Button Icon(GameLevel level) => icons.First(i => i.getLevel == level).GetComponent<GUI_Button>();
            Assert.Equal("Level:3", list.levelName.text);
            // Group 1 level 1 is still locked, so clicking it leaves the selection on level three.
            Player.Click(Icon(Scenes.Training.GetGroup(1).GetLevel(1)));
            Assert.Equal("Level:3", list.levelName.text);
            var second = Scenes.Training.GetGroup(0).GetLevel(1);
            Player.Click(Icon(second));
            Assert.Equal("Level:2", list.levelName.text);
            // These are the star thresholds expected for level 2.
            Assert.Equal(new[] { "10", "20", "30" }, list.starScoreText.Select(t => t.text));
            // Play loads the Training scene and records the chosen level in
            // GameController.gameLevelPrefab.
            Player.Click(list.playButton);
            Assert.Equal("Training", Scene());
            Assert.Equal(second, GameController.gameLevelPrefab);

            // The relaunch on the same saves returns to the menu, where group 1 level 0 still
            // shows its video lock.
            Player.Launch(true, saves);
            Show(Tab.GameLevel);
            var video = Scenes.Training.GetGroup(1).GetLevel(0);
            var icon = Object.FindObjectsOfType<UI_GameLevel_LevelIcon>().First(i => i.getLevel == video);
            Assert.True(icon.lockVideoUI.activeSelf);
            Player.Click(icon.GetComponent<GUI_Button>());
            // Play on a video-locked level stays in the Level scene, marks the level
            // video-unlocked and hides the lock. The icon is looked up again below because the
            // list's icons are found afresh.
            Player.Click(UI_GameLevelListUI.instance.playButton);
            Assert.Equal("Level", Scene());
            Assert.True(video.isVideoUnlock);
            icon = Object.FindObjectsOfType<UI_GameLevel_LevelIcon>().First(i => i.getLevel == video);
            Assert.False(icon.lockVideoUI.activeSelf);
        }

        [Fact]
        public void HuntListShowsTheLevelInfoAndPlaysThroughLoad()
        {
            Player.Launch();
            var hunt = UI_HuntUI.instance;
            // The Hunt tab switches nothing, so the screen is opened as the group would open it.
            hunt.Show();
            // Two frames let the shown screen build its level entries before the first one is
            // clicked.
            Host.Frames(2);
            Player.Click(Object.FindObjectsOfType<UI_Hunt_LevelUI>().First().GetComponent<GUI_Button>());
            Assert.Equal("Level:1", hunt.levelText.text);
            Assert.Equal("Kills", hunt.killText.text);
            Assert.Equal(new[] { "1", "2", "2" }, hunt.starTexts.Select(t => t.text));

            // Play waits only one frame, so the Load scene is still active. Sixty more frames
            // reach the Hunt scene with the first hunting level chosen.
            Player.Click(hunt.playButton, 1);
            Assert.Equal("Load", Scene());
            Host.Frames(60);
            Assert.Equal("Hunt", Scene());
            Assert.Equal(Scenes.Hunting.GetGroup(0).GetLevel(0), GameController.gameLevelPrefab);
        }

        [Fact]
        public void BattleSearchCanBeCancelledAndAMatchLoadsTheBattle()
        {
            Player.Launch();
            Show(Tab.Battle);
            var battle = UI_BattleUI.instance;
            // The battle button starts matchmaking and shows the match panel.
            Player.Click(battle.battleButton);
            Assert.Equal(UI_BattleUI.BattleStatus.MatchPlayer, battle.status);
            Assert.True(Player.Shown(battle.matchUI));
            Player.Click(battle.cancelConnectButton);
            // After the cancel, the status is back to Wait within 400 frames and the menu scene is
            // still loaded.
            Host.Frames(400);
            Assert.Equal(UI_BattleUI.BattleStatus.Wait, battle.status);
            Assert.Equal("Level", Scene());

            Player.Click(battle.battleButton);
            // The second search is left to find a match. It polls one frame at a time for up to
            // 400 frames until the Battle scene is active, and the assert below fails if it never
            // arrives.
            for (int i = 0; i < 400 && Scene() != "Battle"; i++)
            {
                Host.Frame();
            }

            Assert.Equal("Battle", Scene());
            // A match sets the battle flag, the battle level and both player references.
            Assert.True(Global.IsButtle);
            Assert.Equal(Scenes.Battle, GameController.gameLevelPrefab);
            Assert.NotNull(GameController.mPlayer);
            Assert.NotNull(GameController.oPlayer);
        }

        [Fact]
        public void StageRankingListsFiftyNamedRows()
        {
            Player.Launch();
            Show(Tab.Battle);
            // Names come from the Nick text resource split on '='. The loop relies on
            // FindObjectsOfType returning the rows in rank order, matched in order to those names.
            var nicks = ((TextAsset)Resources.Load("Nick")).text.Split('=');
            var rows = Object.FindObjectsOfType<UI_StageRanking_ItemUI>();
            Assert.Equal(50, rows.Length);
            for (int i = 0; i < rows.Length; i++)
            {
                Assert.Equal("NO." + (i + 1), rows[i].rankText.text);
                Assert.Equal(nicks[i], rows[i].nameText.text);
            }

            // These are the stage and star count shown on the first row.
            Assert.Equal("Gold", rows[0].stageText.text);
            Assert.Equal("X54", rows[0].starCountText.text);
        }

        [Fact]
        public void StoreSellsBoostersForCoinsGivesVideoCoinsAndCreditsOnlyThePaidPurchase()
        {
            Player.Launch();
            Show(Tab.Store);
            var rows = Object.FindObjectsOfType<UI_Store_ItemUI>();
            GUI_Button Buy(string name) => rows.First(r => r.getData.name == name).buyButton;
            var tips = UI_TipsUI.instance;
            var gold = Player.Find<UI_MainTopUI>().goldText;
            // Gold is set after the store opens. With 150 coins one ClearWind costs 100 and leaves
            // 50; a second purchase is refused and the count stays at 1.
            PlayerDataManager.inter.gold = 150;
            Player.Click(Buy("ClearWind"));
            Assert.Equal("50", gold.text);
            Assert.Equal(1, Scenes.Boosters[0].count);
            Assert.Equal("Bought", tips.text.text);
            Player.Click(Buy("ClearWind"));
            Assert.Equal("50", gold.text);
            Assert.Equal(1, Scenes.Boosters[0].count);
            Assert.Equal("Not enough coins", tips.text.text);

            // The video item adds 100 coins, taking 50 to 150.
            Player.Click(Buy("Video"));
            Assert.Equal("150", gold.text);

            // Launch starts purchases unpaid, so two Coins purchases credit nothing and show no
            // thanks. Once CompletePurchases is set, the third adds 1000, taking 150 to 1150. Each
            // click waits 60 frames for the purchase flow.
            Host.Frames(60);
            Player.Click(Buy("Coins"), 60);
            Player.Click(Buy("Coins"), 60);
            Assert.Equal(150, PlayerDataManager.inter.gold);
            Assert.DoesNotContain("Thank you for your purchase", Player.Screen());
            UnityEngine.Purchasing.UnityPurchasing.CompletePurchases = true;
            Player.Click(Buy("Coins"), 60);
            Assert.Equal(1150, PlayerDataManager.inter.gold);
        }

        [Fact]
        public void SettingsToggleSoundMusicTipsLanguageAndOperatingScheme()
        {
            Player.Launch();
            Player.Click(Player.Find<UI_MainTopUI>().settingButton);
            var settings = UI_GameSettingUI.instance;
            Assert.True(Player.Shown(settings));
            // Local helpers read a label or press a button held in the settings screen's named
            // fields.
            Text Label(string name) => Field<Text>(settings, name);
            void Press(string name) => Player.Click(Field<Button>(settings, name));
            Assert.Equal("On", Label("_textSound").text);
            Assert.Equal("English", Label("_textLanguage").text);

            // Right turns sound off and left turns it back on. For music, left turns it off, and
            // right on tips turns tips off.
            Press("_soundRight");
            Assert.True(Cyvotor_AudioManager.soundOff);
            Assert.Equal("Off", Label("_textSound").text);
            Press("_soundLeft");
            Assert.False(Cyvotor_AudioManager.soundOff);
            Press("_musicLeft");
            Assert.True(Cyvotor_AudioManager.musiceOff);
            Press("_tipsRight");
            Assert.True(Global.IsTipsOff);

            // Switching the language relabels the current states, so the labels keep the states
            // set above, now in the new language.
            Press("_languageRight");
            Assert.Equal("Русский", Label("_textLanguage").text);
            Assert.Equal("Вкл", Label("_textSound").text);
            Assert.Equal("Выкл", Label("_textMusic").text);
            Assert.Equal("Выкл", Label("_textTips").text);
            // The operating-scheme buttons are found by child name under the settings screen.
            Player.Click(settings.transform.Find("Button").GetComponent<Button>());
            Assert.Equal(GameOperatingType.Button, GameSettingController.inter.gameOperatingType);
            Player.Click(settings.transform.Find("Touch").GetComponent<Button>());
            Assert.Equal(GameOperatingType.Touch, GameSettingController.inter.gameOperatingType);
            Player.Click(settings.closeButton);
            Assert.False(Player.Shown(settings));
        }

        [Fact]
        public void NicknameEditReachesTheTopBarAndIsKept()
        {
            var saves = Player.Launch();
            var top = Player.Find<UI_MainTopUI>();
            // The statistic button opens the stat screen and hides the top bar's button group.
            Player.Click(Field<GUI_Button>(top, "_statisticButton"));
            var stat = Player.Find<UI_PlayerStatUI>();
            Assert.NotNull(stat);
            Assert.False(Player.Shown(top.buttonGroup));
            Assert.Equal("Player", Field<Text>(stat, "_nickPlaceholder").text);

            // The input's text is set directly. After two frames the new name reaches the top bar
            // and Global.PlayerName.
            Field<InputField>(stat, "_inputFields").text = "Hawkeye";
            Host.Frames(2);
            Assert.Equal("Hawkeye", Field<Text>(top, "_playerNameText").text);
            Assert.Equal("Hawkeye", Global.PlayerName);
            Player.Click(Field<GUI_Button>(stat, "_backButton"));
            Assert.False(Player.Shown(stat));
            Assert.True(Player.Shown(top.buttonGroup));

            // A relaunch on the same saves still shows the edited name, so it was stored.
            Player.Launch(true, saves);
            Assert.Equal("Hawkeye", Field<Text>(Player.Find<UI_MainTopUI>(), "_playerNameText").text);
        }
    }
}
