/*
 * Checks the launch order. A first launch on an empty save directory plays the first training
 * level. Booting again on the same saves shows the loading controller within three frames, then
 * settles on the menu scene showing the player name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Assert = Xunit.Assert;

namespace PlayTests
{
    public class StartTests
    {
        [Fact]
        public void FirstLaunchPlaysTheFirstLevelAndTheNextReachesTheMenuThroughLoad()
        {
            var saves = Player.Launch(menu: false);
            Assert.Equal("Training", SceneManager.GetActiveScene().name);
            Assert.Equal(Scenes.Training.GetGroup(0).GetLevel(0), GameController.instance.gameLevel);

            Scenes.Boot(saves);
            Host.Frames(3);
            Assert.NotNull(Player.Find<LoadSceneController>());
            Scenes.Settle();
            Assert.Equal("Level", SceneManager.GetActiveScene().name);
            Assert.Contains("Player", Player.Screen());
        }
    }
}
