/*
 * Plays whole levels through their scenes and UI. Launch or Player.Launch starts the game, Play
 * loads a chosen level scene and returns its GameController, and shots come from Player.Shoot or
 * from the local Shoot, which presses, drags and releases the pointer around Centre. Each Host
 * frame stands for about 0.02 s, so 50 frames are about one second. A drag turns the view and the
 * view stays turned for later shots, which is how several tests make shots miss and then hit
 * again. Assertions read GameController.instance, PlayerDataManager.inter, the UI singletons and
 * the text on screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Assert = Xunit.Assert;
using Status = GameController.GameStatus;

namespace PlayTests
{
    public class LevelTests
    {
        /// <summary>
        /// The press point for Shoot: Shoot(300) releases 300 px to the right of it.
        /// </summary>
        private static readonly Vector3 Centre = new Vector3(540, 960, 0);

        /// <summary>
        /// Training(0, 1) is the second level of the first group; in these tests it is a time level
        /// with wind.
        /// </summary>
        private static GameLevel Training(int group, int level)
        {
            return Scenes.Training.GetGroup(group).GetLevel(level);
        }

        // Loads a level as the menu does; the controller is still in Wait after the load.
        private static GameController Play(GameLevel level)
        {
            GameController.gameLevelPrefab = level;
            SceneManager.LoadScene(level.loadSceneName);
            Host.Frame();
            return GameController.instance;
        }

        // Touch scheme: press, drag by (dx, dy) after dragFrames, hold, release, wait.
        private static void Shoot(float dx, float dy = 0f, int dragFrames = 1, float seconds = 2f)
        {
            Host.Pointer(true, Centre);
            Host.Frames(dragFrames);
            Host.Pointer(true, Centre + new Vector3(dx, dy, 0));
            // The hold before release always totals 40 frames, about 0.8 s, whatever dragFrames
            // is. With dragFrames 30 the drag lands at frame 30 and is held 10 more frames.
            Host.Frames(40 - dragFrames);
            Host.Pointer(false, Centre + new Vector3(dx, dy, 0));
            // Waits seconds / 0.02 frames after release, which is 100 frames for the default 2 s,
            // so the shot can land before the next step.
            Host.Frames((int)(seconds / 0.02f));
        }

        // A player past the tutorial's in-game steps 3 to 5, so the result screens show all their buttons.
        private static void Launch()
        {
            Player.Launch(menu: false);
            for (int step = 3; step <= 5; step++)
            {
                PlayerPrefs.SetString("TutorID:" + step + " is done", "TRUE");
            }
        }

        private static string Info(UI_ShowGameInfo.InfoType type)
        {
            // FirstOrDefault with ?. returns null when no info widget of that type exists, which
            // the tests use to check that a widget is absent.
            return Object.FindObjectsOfType<UI_ShowGameInfo>().FirstOrDefault(i => i.infoType == type)?.text.text;
        }

        [Fact]
        public void ThreeCentreHitsCompleteTheBulletLevelWithThreeStarsAndTheCompleteScreenFollows()
        {
            Launch();
            int gold = PlayerDataManager.inter.gold;
            var game = Play(Training(0, 0));
            var seen = new List<Status>();
            // The handler is attached after the load, so the starting Wait is not recorded and
            // only later changes reach seen.
            game.onGameStatusChange += seen.Add;
            Assert.Equal(Status.Wait, game.gameStatus);
            Host.Frames(5);

            Player.Shoot();
            Player.Shoot();
            Player.Shoot(0.6f);
            Assert.Equal(new[] { Status.Gaming, Status.LevelComplete }, seen);
            // Three centre hits make 30 points and 3 stars. The first clear pays 300 coins and 300
            // experience and unlocks Training(0, 1).
            Assert.Equal(3, game.gamingData.starLevel);
            Assert.Equal(gold + 300, PlayerDataManager.inter.gold);
            Assert.Equal(300, PlayerDataManager.inter.exp);
            Training(0, 1).LoadData();
            Assert.True(Training(0, 1).isUnlock);
            Assert.True(Player.Shown(UI_GameUI.instance));
            // 25 frames after the last shot the game UI is gone but the complete screen is not up
            // yet; it appears within 25 more frames.
            Host.Frames(25);
            Assert.False(Player.Shown(UI_GameUI.instance));
            Assert.False(Player.Shown(UI_LevelCompleteUI.instance));
            Host.Frames(25);
            var complete = UI_LevelCompleteUI.instance;
            Assert.True(Player.Shown(complete));
            // starLevelIcon[2] is the sprite for three stars.
            Assert.Equal(complete.starLevelIcon[2], complete.starLevelImage.sprite);
            Assert.Contains("30/30", Player.Screen());
        }

        [Fact]
        public void ReplayingWithFewerStarsPaysNothingAndEachShotAddsOnlyItsOwnAimingTime()
        {
            Launch();
            // Three stars are already saved, so this replay cannot raise the star count and pays
            // nothing.
            Training(0, 0).SetStar(3);
            int gold = PlayerDataManager.inter.gold;
            var game = Play(Training(0, 0));
            Player.Shoot();
            Assert.InRange(DefaultNamespace.Global.AimingTime, 0.7f, 0.9f);
            Shoot(300);
            // The local Shoot holds for 40 frames, about 0.8 s, so the total grows from about 0.8
            // to about 1.6. Only that shot's own aiming is added.
            Assert.InRange(DefaultNamespace.Global.AimingTime, 1.5f, 1.7f);
            for (int i = 0; i < 3; i++)
            {
                Player.Shoot();
            }

            // Shoot(300) turned the view away and the three later shots miss, leaving the 10
            // points of the first hit: one star.
            Assert.Equal(Status.LevelComplete, game.gameStatus);
            Assert.Equal(1, game.gamingData.starLevel);
            Assert.Equal(0, game.gamingData.rewardCoin);
            Assert.Equal(gold, PlayerDataManager.inter.gold);
            Assert.Equal(0, PlayerDataManager.inter.exp);
        }

        [Fact]
        public void MissingEveryBulletLosesAndTheVideoGivesOneMoreShotThatWins()
        {
            Launch();
            // Player.Launch(menu: false) has already put a level in play, so the running
            // controller is taken without calling Play.
            var game = GameController.instance;
            // Shoot(300) turns the view off the target. The four shots after it keep that view, so
            // all five bullets miss and the score stays 0.
            Shoot(300);
            for (int i = 0; i < 4; i++)
            {
                Player.Shoot();
            }

            Assert.Equal(Status.LevelLose, game.gameStatus);
            Assert.Equal(0, game.gamingData.gameScore);
            var lose = UI_LevelLoseUI.instance;
            Assert.True(Player.Shown(lose));
            Assert.True(lose.watchVideoUI.activeSelf);
            Assert.False(Player.Shown(UI_GameUI.instance));

            // Watching the video closes the lose screen and returns to Gaming with one more shot.
            Player.Click(lose.watchVideoButton);
            Assert.False(Player.Shown(lose));
            Assert.True(Player.Shown(UI_GameUI.instance));
            Assert.Equal(Status.Gaming, game.gameStatus);
            // Dragging by -300 turns the view back. The extra bullet hits the centre for 10, and
            // 10 points earn one star.
            Shoot(-300);
            Assert.Equal(10, game.gamingData.gameScore);
            Assert.Equal(Status.LevelComplete, game.gameStatus);
            Assert.Equal(1, game.gamingData.starLevel);
        }

        [Fact]
        public void TimeLevelEndsWhenTheTimeRunsOutAndIsWonByItsScore()
        {
            Launch();
            var game = Play(Training(0, 1));
            Host.Frames(5);
            Assert.True(game.haveWind);
            Player.Shoot();
            Player.Shoot();
            // 1200 frames is 24 s and the level is still running. The score slider shows the score
            // divided by the three-star score.
            Host.Frames(1200);
            Assert.Equal(Status.Gaming, game.gameStatus);
            Assert.Equal((float)game.gamingData.gameScore / game.gameLevel.GetStarScore(3), Player.Find<UI_GameUI>().scoreSlider.value);

            // 200 more frames, 28 s in all, end the level on time. Two shots in the wind score 10
            // to 19, which is one star.
            Host.Frames(200);
            Assert.Equal(Status.LevelComplete, game.gameStatus);
            Assert.InRange(game.gamingData.gameScore, 10, 19);
            Assert.Equal(1, game.gamingData.starLevel);
        }

        [Fact]
        public void HeadShotKillsAlertsTheHuntAndTheOtherDeerRunsOutEndingTheLevel()
        {
            Launch();
            var game = Play(Scenes.Hunting.GetGroup(0).GetLevel(0));
            bool alerted = false;
            game.onAlert += () => alerted = true;
            Host.Frames(5);
            // Sorted by x, so deer[0] is the leftmost deer and deer[1] the other one.
            var deer = Object.FindObjectsOfType<ShootingCharacters>().OrderBy(d => d.transform.position.x).ToArray();

            // An upward drag of 100 px from Centre puts the shot on deer[0]'s head, which kills it
            // and raises the alert.
            Shoot(0, 100);
            Assert.True(deer[0].isDead);
            Assert.True(alerted);
            Assert.True(UI_GameUI.instance.alertUI.activeInHierarchy);
            Assert.Equal(1, game.gamingData.curKillCout);
            Assert.Contains("Head shot", Player.Screen());

            // The surviving deer stays at z 50 for 600 frames (12 s) and has moved past it 100
            // frames later.
            Host.Frames(600);
            Assert.Equal(50f, deer[1].transform.position.z);
            Host.Frames(100);
            Assert.True(deer[1].transform.position.z > 50f);
            Assert.Equal(Status.Gaming, game.gameStatus);
            // 250 more frames take the deer out of the area. That ends the level with 1 of 2
            // kills, which is one star, and the complete screen hides Next.
            Host.Frames(250);
            Assert.True(deer[1].isOut);
            Assert.Equal(Status.LevelComplete, game.gameStatus);
            Assert.Equal(1, game.gamingData.starLevel);
            Host.Frames(60);
            Assert.True(Player.Shown(UI_LevelCompleteUI.instance));
            Assert.False(UI_LevelCompleteUI.instance.nextButton.gameObject.activeSelf);
            Assert.Contains("Kills:1/2", Player.Screen());
        }

        [Fact]
        public void BattleGoesThreeRoundsAgainstTheAiAndShowsTheMatchResult()
        {
            Launch();
            var game = Play(Scenes.Battle);
            game.playerController.aiError = 0f;
            Host.Frames(5);
            Assert.Same(GameController.mPlayer, game.gamingData.currentPlayer);
            // Shots 0 to 5 form round 0 and follow Shoot(300), so they miss. Shot 6 drags back
            // with Shoot(-300), and from then on every shot hits the centre.
            Shoot(300);
            for (int shot = 1; shot < 18; shot++)
            {
                if (shot == 6)
                {
                    Shoot(-300);
                }
                else
                {
                    Player.Shoot();
                }
            }

            // The AI never misses: it wins round 0, which the player misses, and ties the other two.
            Assert.Equal(Status.LevelComplete, game.gameStatus);
            for (int round = 0; round < 3; round++)
            {
                // Six hits of 10 make 60 per round, the same as the AI. A tie counts as a round
                // win for both sides, so the match reads 2:3 and the player loses.
                Assert.Equal(round == 0 ? 0 : 60, GameController.mPlayer.GetRoundData(round).score);
                Assert.Equal(60, GameController.oPlayer.GetRoundData(round).score);
                Assert.Equal(round > 0, GameController.mPlayer.GetRoundWin(round));
                Assert.True(GameController.oPlayer.GetRoundWin(round));
            }

            Assert.True(GameController.oPlayer.isWin && !GameController.mPlayer.isWin);
            Host.Frames(60);
            var result = Player.Find<UI_Game_BattleCompleteUI>();
            Assert.True(Player.Shown(result));
            Assert.Equal("2:3", result.scoreText.text);
            Assert.Equal("YOU LOSE!", result.titleText.text);
        }

        [Fact]
        public void BoostersClearTheWindZoomAllTheWayAndDoubleAHit()
        {
            Launch();
            foreach (var booster in Scenes.Boosters)
            {
                // Each booster gets one more use before the level loads.
                booster.ChangeCount(1);
            }

            var game = Play(Training(1, 1));
            Host.Frames(5);
            var ui = UI_GameUI.instance;
            Assert.True(game.haveWind && ui.windUI.activeSelf);

            Player.Click(ui.clearWindButton);
            // After two clicks the clear-wind count and its label both read 0, and the wind is
            // off.
            Player.Click(ui.clearWindButton);
            Assert.False(game.haveWind || ui.windUI.activeSelf);
            Assert.Equal(0, Scenes.Boosters[0].count);
            Assert.Equal("0", ui.clearWindButton.GetComponent<UI_GameUI_GameBoosterUI>().countText.text);
            Player.Click(ui.maxZoomButton);
            Player.Click(ui.scoreBounsButton);
            Assert.True(ShootingPlayerController.instance.useMaxZoom);

            // Fully zoomed in, a 60 px drag turns the view by 0.05 only: still the centre ring.
            Shoot(60, 0, 30);
            // The centre hit is worth 10, and the score bonus booster doubles it to 20. The
            // cleared wind does not come back.
            Assert.Equal(20, game.gamingData.gameScore);
            Assert.False(game.haveWind);
        }

        [Fact]
        public void PauseFreezesTheShotInFlightAndRestartOnPauseResumesIt()
        {
            Launch();
            var player = ShootingPlayerController.instance;
            // Player.Shoot(0.1f) returns while the bullet is still flying.
            Player.Shoot(0.1f);
            Assert.Equal(ShootingPlayerController.PlayerGamingStatus.BulletFly, player.gamingStatus);

            Player.Click(UI_GameUI.instance.pauseButton);
            var pause = UI_PauseUI.instance;
            Assert.True(Player.Shown(pause));
            Assert.Equal(0f, Time.timeScale);
            // With timeScale at 0, 100 frames pass and the bullet is still in the air.
            Host.Frames(100);
            Assert.Equal(ShootingPlayerController.PlayerGamingStatus.BulletFly, player.gamingStatus);

            // Restarting from the pause screen closes it and restores timeScale 1. The shot that
            // was in flight then lands and scores its 10.
            Player.Click(pause.restartButton, 40);
            Assert.False(Player.Shown(pause));
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(10, GameController.instance.gamingData.gameScore);
        }

        [Fact]
        public void CompleteScreenDoublesCoinsRestartsAndGoesToTheNextLevel()
        {
            Launch();
            int gold = PlayerDataManager.inter.gold;
            for (int i = 0; i < 3; i++)
            {
                Player.Shoot();
            }

            var complete = UI_LevelCompleteUI.instance;
            Assert.True(Player.Shown(complete) && complete.restartButton.gameObject.activeSelf);
            // The clear shows a 300 coin reward.
            Assert.Equal("300", Info(UI_ShowGameInfo.InfoType.RewardCoin));
            Player.Click(complete.VideoButton);
            // Gold ends 600 above the start: the 300 paid on completion plus 300 more from the
            // video. The reward now shows 600, and the video offer is hidden.
            Assert.Equal(gold + 600, PlayerDataManager.inter.gold);
            Assert.Equal("600", Info(UI_ShowGameInfo.InfoType.RewardCoin));
            Assert.False(complete.videoButtonUI.activeSelf);
            // Reads the private _takeButton field at each call, so later checks see the button as
            // it is at that moment.
            GUI_Button Take() => (GUI_Button)Widgets.Get(UI_LevelUpUI.instance, "_takeButton");
            Player.Click(Take());
            // Taking the level-up reward adds another 300, for 900 in all.
            Assert.Equal(gold + 900, PlayerDataManager.inter.gold);

            var first = GameController.instance;
            // Restart builds a new GameController on the same level, already in Gaming, and the
            // level-up button is no longer shown.
            Player.Click(complete.restartButton, 20);
            Assert.NotSame(first, GameController.instance);
            Assert.Same(Training(0, 0), GameController.instance.gameLevel);
            Assert.Equal(Status.Gaming, GameController.instance.gameStatus);
            Assert.False(Player.Shown(Take()));

            for (int i = 0; i < 3; i++)
            {
                Player.Shoot();
            }

            // After a second clear, Next loads Training(0, 1), which the first clear unlocked, and
            // starts it straight in Gaming.
            Player.Click(UI_LevelCompleteUI.instance.nextButton, 20);
            Assert.Same(Training(0, 1), GameController.instance.gameLevel);
            Assert.Equal(Status.Gaming, GameController.instance.gameStatus);
        }

        [Fact]
        public void FirstLaunchShowsTheTutorialAndItsNextButtonWalksThroughThreeSteps()
        {
            // Unlike Launch, no tutorial step is marked done here, so the tutorial window opens on
            // start.
            Player.Launch(menu: false);
            var tutor = UI_TutorUI.instance;
            var window = (GameObject)Widgets.Get(tutor, "_descriptionWindow");
            var next = (GUI_Button)Widgets.Get(tutor, "_nextButton");
            Assert.True(window.activeInHierarchy);
            Assert.Contains("Press and hold to aim", Player.Screen());

            // Each Next click moves to the following hint. The third click closes the window, and
            // its text leaves the screen.
            Player.Click(next);
            Assert.Contains("Drag to move the scope", Player.Screen());
            Player.Click(next);
            Assert.Contains("Release to fire", Player.Screen());
            Player.Click(next);
            Assert.False(window.activeInHierarchy);
            Assert.DoesNotContain("Release to fire", Player.Screen());
        }

        [Fact]
        public void InfoWidgetsShowWhatTheLevelLimitsAndCounts()
        {
            Launch();
            var game = GameController.instance;
            // The bullet level starts with 5 bullets. One shot leaves 4 bullets and 4 rounds.
            Assert.Equal("5", Info(UI_ShowGameInfo.InfoType.Bullet));
            Player.Shoot();
            Assert.Equal("4", Info(UI_ShowGameInfo.InfoType.Bullet));
            Assert.Equal("4", Info(UI_ShowGameInfo.InfoType.RoundLeft));
            Assert.Equal(game.gamingData.gameScore.ToString(), Info(UI_ShowGameInfo.InfoType.Score));
            // This level has no kill or time widgets, so Info returns null for them.
            Assert.Null(Info(UI_ShowGameInfo.InfoType.KillInfo));
            Assert.Null(Info(UI_ShowGameInfo.InfoType.TimeLeft));

            Play(Training(0, 1));
            Host.Frames(476);
            // TimeLeft shows TimeFloatLeft rounded up to whole seconds, so 20.50 reads 21. The
            // time level shows no bullet count.
            Assert.Equal("21", Info(UI_ShowGameInfo.InfoType.TimeLeft));
            Assert.Equal("20.50", Info(UI_ShowGameInfo.InfoType.TimeFloatLeft));
            Assert.Null(Info(UI_ShowGameInfo.InfoType.Bullet));
        }

        [Fact]
        public void RoundTargetGetsARingMeshOfItsRadius()
        {
            Player.Launch(menu: false);
            var target = GameController.instance.targetSetting.GetComponentInChildren<ShootingTarget>();
            var mesh = target.GetComponent<MeshFilter>().sharedMesh;

            Assert.NotEmpty(mesh.vertices);
            // Every vertex has a colour, the triangle list holds whole triangles, and every index
            // points at an existing vertex.
            Assert.Equal(mesh.vertices.Length, mesh.colors.Length);
            Assert.Equal(0, mesh.triangles.Length % 3);
            Assert.All(mesh.triangles, t => Assert.InRange(t, 0, mesh.vertices.Length - 1));
            // The largest x equals targetRadius to 3 decimals, so the ring mesh reaches exactly
            // the target's radius.
            Assert.Equal(target.targetRadius, mesh.vertices.Max(v => v.x), 3);
            Assert.Same(target.roundMaterial, target.GetComponent<MeshRenderer>().material);
        }

        [Fact]
        public void LineRendererFollowsTheBezierCurveAndRedrawsWhenMoved()
        {
            Player.Launch();
            var line = Player.Find<Cyvotor_BezierCurveLineRender>();
            var renderer = line.GetComponent<LineRenderer>();
            var curve = line.bezierCurve;
            int count = renderer.positionCount;
            // The line has one position per pointDistance along the curve plus the end point: a
            // length of 10 with pointDistance 0.5 gives 21 positions.
            Assert.Equal((int)(curve.curveLenght / line.pointDistance) + 1, count);
            Assert.Equal(curve.points[0].position, renderer.GetPosition(0));
            Assert.Equal(curve.points[3].position, renderer.GetPosition(count - 1));
            // Position i lies at t = i / (count - 1) along the curve, so position 2 sits at 2 /
            // (count - 1).
            Assert.Equal(curve.GetPointInCurve(2f / (count - 1)), renderer.GetPosition(2));

            // Moving the last point out to (6, 1, 0) lengthens the curve. After one frame the line
            // ends at the new point and has more positions.
            curve.points[3].position = new Vector3(6, 1, 0);
            line.transform.position = Vector3.one;
            Host.Frame();
            Assert.Equal(new Vector3(6, 1, 0), renderer.GetPosition(renderer.positionCount - 1));
            Assert.True(renderer.positionCount > count);
        }

        [Fact]
        public void ButtonSchemeAimsFiresAndDragsTheView()
        {
            Launch();
            GameSettingController.inter.gameOperatingType = GameOperatingType.Button;
            var game = Play(Training(0, 0));
            Host.Frames(5);
            var buttons = Player.Find<UI_GameOperating_ButtonUI>();
            var player = ShootingPlayerController.instance;
            Assert.True(Player.Shown(buttons));

            // Each click on the aim button switches between Aim and Wait. Aimed straight ahead,
            // the ring is 10.
            Player.Click(buttons.aimButton);
            Assert.Equal(ShootingPlayerController.PlayerGamingStatus.Aim, player.gamingStatus);
            Player.Click(buttons.aimButton);
            Assert.Equal(ShootingPlayerController.PlayerGamingStatus.Wait, player.gamingStatus);
            Player.Click(buttons.aimButton);
            Assert.Equal(10, player.fireData.ring);

            buttons.OnBeginDrag(new PointerEventData { position = Vector2.zero });
            // A 100 px drag turns the view off the centre, to a ring from 1 to 9 within 5 frames.
            buttons.OnDrag(new PointerEventData { position = new Vector2(100, 0) });
            Host.Frames(5);
            int ring = player.fireData.ring;
            Assert.InRange(ring, 1, 9);
            // A finger held still turns the view no further.
            Host.Frames(20);
            Assert.Equal(ring, player.fireData.ring);
            buttons.OnEndDrag(new PointerEventData { position = new Vector2(100, 0) });
            Host.Frames(4);

            // The fire button shoots with the aim left by the drag, so the score equals the ring
            // read after the drag.
            Player.Click(buttons.fireButton, 50);
            Assert.Equal(ring, game.gamingData.gameScore);
        }
    }
}
