/*
 * Checks that a new host boots into the MainMenu scene showing stage 1 and 15 gems, and that this
 * first start counts as one game played.
 */
using Xunit;

public class BootTests
{
    [Fact]
    public void BootingReachesTheMainMenuWithANewPlayersDefaults()
    {
        using (var game = new TestHost())
        {
            string screen = game.Run("show");
            Assert.Contains("scene: MainMenu", screen);
            Assert.Contains("LevelText: STAGE 1", screen);
            Assert.Contains("Gems: 15", screen);
            Assert.Equal(1, Player.Instance.StageNumber);
            Assert.Equal(1, Player.Instance.GamePlayed);
        }
    }
}
