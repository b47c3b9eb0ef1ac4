/*
 * Checks two progress formulas: the level data derived from PlayerDataManager.inter.exp, and the
 * stage that BattleStageManager.GetStage picks from a total star count. The constructor points
 * persistentDataPath at a new temp folder for each test.
 */
using System.IO;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace GameTests
{
    public class ProgressTests
    {
        public ProgressTests()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("progress").FullName;
        }

        [Theory]
        [InlineData(99, 0, 99, 100)]
        [InlineData(100, 1, 0, 200)]
        [InlineData(350, 2, 50, 300)]
        public void LevelDataFollowsExperience(int exp, int level, int inLevel, int needed)
        {
            // 99 exp is level 0 with 99 of 100 toward the next level. 100 is level 1 with 0 of
            // 200, and 350 is level 2 with 50 of 300 after spending 100 + 200.
            PlayerDataManager.inter.exp = exp;

            Assert.Equal(new[] { level, inLevel, needed }, PlayerDataManager.inter.playerLevelData);
        }

        [Theory]
        [InlineData(-2, "Bronze", 0)]
        [InlineData(3, "Silver", 0)]
        [InlineData(7, "Silver", 4)]
        [InlineData(20, "Gold", 2)]
        public void GetStageClimbsTheLadder(int total, string stage, int stars)
        {
            // The stages take 3, 5 and 2 stars. A negative total stays in Bronze with 0, and 3
            // fills Bronze to start Silver at 0. 7 is 4 into Silver, and 20 stops in the last
            // stage, Gold, at its 2 stars.
            var manager = ScriptableObject.CreateInstance<BattleStageManager>();
            manager.stages.Add(new BattleStage.Stage { name = "Bronze", starCount = 3 });
            manager.stages.Add(new BattleStage.Stage { name = "Silver", starCount = 5 });
            manager.stages.Add(new BattleStage.Stage { name = "Gold", starCount = 2 });
            int inStage = -1;

            Assert.Equal(stage, manager.GetStage(total, ref inStage).name);
            Assert.Equal(stars, inStage);
        }
    }
}
