/*
 * Tests the rule logic of a shooting level without loading scenes. It covers star and goal checks
 * in GamingData, saved stars, best score and unlocks in GameLevel, and how
 * ShootingPlayerController turns aim, wind and target rings into a FireData and a score. Level,
 * Target and Scene build the minimal objects, and each Host frame advances about 0.02 s. The
 * constructor gives every test a fresh temp persistentDataPath, resets Host and clears
 * GameController's static prefab fields, because static fields outlive a single test.
 */
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Assert = Xunit.Assert;

namespace GameTests
{
    public class LevelRulesTests
    {
        public LevelRulesTests()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("levels").FullName;
            Host.Reset();
            GameController.gunPrefab = null;
            GameController.redDotPrefab = null;
            GameController.bulletPrefab = null;
        }

        /// <summary>
        /// stars holds the score needed for each star, e.g. 10, 20, 30. A second level built with
        /// the same name and id reads the data the first one saved.
        /// </summary>
        private static GameLevel Level(string name, int id, params int[] stars)
        {
            var level = ScriptableObject.CreateInstance<GameLevel>();
            level.name = name;
            level.levelID = id;
            level.starScores = stars;
            return level;
        }

        /// <summary>
        /// Ring values are listed from the centre outwards in these tests, so with 10, 9, 8, 7, 6 a
        /// centre hit scores 10 and a slightly off-centre hit scores 9.
        /// </summary>
        private static ShootingTarget Target(Vector3 position, float radius, params int[] rings)
        {
            var target = new GameObject("Target").AddComponent<ShootingTarget>();
            target.transform.position = position;
            target.targetRadius = radius;
            target.rings = new ShootingTarget.RingData[rings.Length];
            for (int i = 0; i < rings.Length; i++)
            {
                target.rings[i] = new ShootingTarget.RingData { ring = rings[i] };
            }

            return target;
        }

        // A level scene as GameController builds it: the game, the shooter at the origin.
        private static ShootingPlayerController Scene(GameLevel level)
        {
            // The level is set before the GameController is added, so the controller has it from
            // the moment it exists.
            GameController.gameLevelPrefab = level;
            var game = new GameObject("Game").AddComponent<GameController>();
            game.playerController = new GameObject("Player").AddComponent<ShootingPlayerController>();
            return game.playerController;
        }

        [Theory]
        [InlineData(9, false, false)]
        [InlineData(10, true, false)]
        [InlineData(30, true, true)]
        public void ScoreGoalIsMeasuredByStarScores(int score, bool minGoal, bool success)
        {
            // With stars at 10, 20 and 30, a score of 9 misses the minimum goal, 10 reaches it
            // without success, and 30 counts as success.
            var data = new GamingData(Level("Score", 0, 10, 20, 30)) { gameScore = score };

            Assert.Equal(minGoal, data.meetMinGoal);
            Assert.Equal(success, data.goalSuccess);
        }

        [Fact]
        public void FixedOrganKillGoalCountsEachCharacterOnceInThatOrgan()
        {
            var level = Level("Hunt", 0, 1, 2, 2);
            level.goalType = ShootingGameGoalType.Kill;
            level.killGoalData.isFixedOrgan = true;
            level.killGoalData.fixedOrgan = ShootingOrganTargetType.Head;
            var data = new GamingData(level);
            var deer = new GameObject("Deer").AddComponent<ShootingCharacters>();
            var boar = new GameObject("Boar").AddComponent<ShootingCharacters>();
            var fox = new GameObject("Fox").AddComponent<ShootingCharacters>();

            // A body kill does not count when the goal is fixed to the head organ.
            data.AddKillTarget(deer, ShootingOrganTargetType.Body);
            Assert.False(data.meetMinGoal);

            data.AddKillTarget(boar, ShootingOrganTargetType.Head);
            // The second head kill on the same boar is ignored, so the count stays at 1. That one
            // kill meets the one-kill minimum, while success needs 2.
            data.AddKillTarget(boar, ShootingOrganTargetType.Head);
            Assert.Equal(1, data.curKillCout);
            Assert.True(data.meetMinGoal);
            Assert.False(data.goalSuccess);

            data.AddKillTarget(fox, ShootingOrganTargetType.Head);
            Assert.True(data.goalSuccess);
        }

        [Theory]
        [InlineData(8.5f, 2)]
        [InlineData(11f, 0)]
        public void TimeLeftRoundsUpAndStopsAtZero(float elapsed, int left)
        {
            var level = Level("Time", 0, 1, 2, 3);
            level.timeLimit = 10f;

            // With a 10 s limit, 8.5 s elapsed leaves 1.5 s, which rounds up to 2. At 11 s the
            // remaining -1 stops at 0.
            Assert.Equal(left, new GamingData(level) { gameTimeFloat = elapsed }.gameTimeLeft);
        }

        [Fact]
        public void LevelSavesKeepTheBest()
        {
            var level = Level("Saved", 1, 1, 2, 3);
            level.needVideoUnlock = true;
            // A level that needs a video unlock starts locked behind it until UnlockVideo is
            // called.
            level.LoadData();
            Assert.False(level.isVideoUnlock);

            level.SetStar(2);
            // A lower star count does not replace a higher one: 2 then 1 keeps 2. SetBestScore
            // returns true only for a new best, so 50 is kept and 40 is refused.
            level.SetStar(1);
            Assert.True(level.SetBestScore(50));
            Assert.False(level.SetBestScore(40));
            level.UnlockVideo();

            var again = Level("Saved", 1, 1, 2, 3);
            again.needVideoUnlock = true;
            // A new instance loads the saved 2 stars, best score 50 and the video unlock.
            again.LoadData();
            Assert.Equal(2, again.starCount);
            Assert.Equal(50, again.bestScore);
            Assert.True(again.isVideoUnlock);
        }

        [Fact]
        public void LevelsUnlockAlongTheList()
        {
            var first = Level("First", 0, 1, 2, 3);
            var second = Level("Second", 1, 1, 2, 3);
            var bonus = Level("Bonus", 2, 1, 2, 3);
            first.nextLevel = second;
            bonus.unlockPremise = second;
            first.LoadData();
            second.LoadData();
            // The level with id 0 starts unlocked and video-unlocked; the next one stays locked
            // until UnlockNextLevel runs.
            Assert.True(first.isUnlock && first.isVideoUnlock);
            Assert.False(second.isUnlock);

            first.UnlockNextLevel();
            second.LoadData();
            bonus.LoadData();
            Assert.True(second.isUnlock);
            // bonus depends on second through unlockPremise, so it stays locked while second has
            // no star.
            Assert.False(bonus.isUnlock);
            // second has no nextLevel set, and GetNextLevel then returns second itself.
            Assert.Same(second, second.GetNextLevel());

            second.SetStar(1);
            bonus.LoadData();
            Assert.True(bonus.isUnlock);
        }

        [Fact]
        public void TouchShotFliesAndScoresThroughTheGame()
        {
            var level = Level("Range", 0, 10, 20, 30);
            var player = Scene(level);
            Target(new Vector3(0f, 0f, 50f), 1f, 10, 9, 8, 7, 6);
            Host.Frame();

            // Pressing the pointer starts aiming. Moving it 30 px shifts the aim off the centre
            // ring, so the ring becomes 9 and the aim value is above 0.
            Host.Pointer(true, new Vector3(500f, 500f, 0f));
            Host.Frame();
            Assert.Equal(ShootingPlayerController.PlayerGamingStatus.Aim, player.gamingStatus);
            Host.Pointer(true, new Vector3(530f, 500f, 0f));
            Host.Frame();
            Assert.Equal(9, player.fireData.ring);
            Assert.True(player.getAimValue > 0f);

            // Release fires, but the score stays 0 until the bullet reaches the target.
            Host.Pointer(false, new Vector3(530f, 500f, 0f));
            Host.Frame();
            Assert.Equal(ShootingPlayerController.PlayerGamingStatus.BulletFly, player.gamingStatus);
            Assert.Equal(0, GameController.instance.gamingData.gameScore);

            // At 100 units a second the bullet needs 0.5 s, or 25 frames, to cover 50, so 30
            // frames are enough. It scores 9 and ends round 1 back in Wait.
            Host.Frames(30);
            Assert.Equal(ShootingPlayerController.PlayerGamingStatus.Wait, player.gamingStatus);
            Assert.Equal(9, GameController.instance.gamingData.gameScore);
            Assert.Equal(1, GameController.instance.gamingData.roundCount);
        }

        // The target is 50 ahead and the bullet flies 100 a second: the wind acts for half a second.
        [Theory]
        [InlineData(0f, 0f, 0f, 10)]
        [InlineData(30f, 0f, 0f, 9)]
        [InlineData(30f, 0.6f, 0f, 10)]
        [InlineData(30f, 0.6f, 100f, 9)]
        [InlineData(0f, 3f, 0f, 0)]
        public void RingFollowsDistanceAndWindLessResistance(float dragX, float wind, float resistance, int ring)
        {
            // A bullet is built here because its windResistance decides how much the wind acts.
            var bullet = new GameObject("Bullet").AddComponent<ShootingBullet>();
            bullet.windResistance.value = resistance;
            GameController.bulletPrefab = bullet;
            var level = Level("Wind", 0, 10, 20, 30);
            level.haveWind = true;
            var player = Scene(level);
            GameController.instance.gameWind = new ShootingWind { direction = Vector3.left, intensity = wind };
            Target(new Vector3(0f, 0f, 50f), 1f, 10, 9, 8, 7, 6);
            FireData shot = null;
            player.onFire += data => shot = data;

            // Fire raises onFire before it returns, so shot is filled without passing any frames.
            player.RotateView(new Vector2(dragX, 0f));
            player.Fire();

            // With no drag and no wind the shot scores 10, and a 30 drag gives 9. A 0.6 leftward
            // wind carries the dragged shot back to 10, but a resistance of 100 cancels the wind
            // and leaves 9. A wind of 3 alone pushes the shot off the target, a ring of 0 that
            // counts as a miss.
            Assert.Equal(ring, shot.ring);
            Assert.Equal(ring == 0, shot.isMiss);
        }

        [Fact]
        public void HeadShotKillsOnceAndAlertsTheHunt()
        {
            NavMesh.Add(Vector3.zero, Vector3.right, Vector3.forward);
            var level = Level("Woods", 0, 1, 1, 2);
            level.goalType = ShootingGameGoalType.Kill;
            var area = new GameObject("Area").AddComponent<ShootingCharactersArea>();
            var deerObject = new GameObject("Deer");
            deerObject.transform.parent = area.transform;
            var deer = deerObject.AddComponent<ShootingCharacters>();
            // The target sits under the deer, so a hit on it is a hit on that character.
            Target(new Vector3(0f, 0f, 50f), 0.5f, 1).transform.parent = deer.transform;
            var player = Scene(level);
            bool alerted = false;
            GameController.instance.onAlert += () => alerted = true;
            FireData shot = null;
            player.onFire += data => shot = data;
            Host.Frame();

            player.Fire();
            // 30 frames let the bullet reach the target 50 away. One kill is counted, and onAlert
            // has fired.
            Host.Frames(30);
            Assert.True(deer.isDead);
            Assert.True(alerted);
            Assert.Equal(1, GameController.instance.gamingData.curKillCout);

            // A second shot at the dead deer counts as a miss.
            player.Fire();
            Assert.True(shot.isMiss);
        }
    }
}
