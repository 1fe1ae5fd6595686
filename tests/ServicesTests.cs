/*
 * Plays through to game over and checks that the leaderboard and achievement views list entries
 * under the ArcadeSniperResources ids. Opening the shop first earns first_time_in_big_city, and
 * the finished game gives a score of 5 and five freshman steps.
 */
using Xunit;

public class ServicesTests
{
    public ServicesTests() => Host.Start();

    [Fact]
    public void ReportsGoUnderTheResourcesIds()
    {
        Host.Run("click Menu/Canvas_Overlay/Shop\nclick Menu/Canvas_Overlay/ShopPanel/Close\n" + Host.ToGame);
        Host.Run(Host.ToGameOver);
        var leaderboard = Host.Run("click UI/CanvasUI/GameOver/Leaderboard");
        var achievements = Host.Run("click UI/CanvasUI/GameOver/Menu\nclick Menu/Canvas_Overlay/Achievements");

        Assert.Contains($"leaderboard: {ArcadeSniperResources.leaderboard_highscores} 5", leaderboard);
        Assert.Contains($"{ArcadeSniperResources.achievement_freshman} 5 steps", achievements);
        Assert.Contains($"{ArcadeSniperResources.achievement_first_time_in_big_city} 100%", achievements);
    }
}
