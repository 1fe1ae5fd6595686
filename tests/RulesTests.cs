/*
 * Checks game rules against their edges: the achievement tiers that each report unlocks, the
 * limits on aiming, aim in alternative mode, and when a shot is refused. Achievement reports are
 * called directly, and the output is captured with Host.Output.
 */
using System.Text.RegularExpressions;
using Scripts.Gameplay;
using UnityEngine;
using Xunit;

public class RulesTests
{
    public RulesTests() => Host.Start();

    [Theory]
    [InlineData("time", 299, 0)]
    [InlineData("time", 300, 1)]
    [InlineData("time", 600, 2)]
    [InlineData("time", 3600, 3)]
    [InlineData("time", 10800, 4)]
    [InlineData("tries", 0, 0)]
    [InlineData("tries", 1, 1)]
    [InlineData("tries", 5, 2)]
    [InlineData("tries", 15, 3)]
    [InlineData("tries", 50, 4)]
    [InlineData("clean", 25, 0)]
    [InlineData("clean", 26, 1)]
    [InlineData("clean", 100, 2)]
    [InlineData("missed", 25, 0)]
    [InlineData("missed", 26, 1)]
    public void AchievementTiersUnlockTheTiersReached(string report, int value, int unlocked)
    {
        // The short wait lets the start-up sign-in finish before any report is sent.
        Host.Run("wait 0.1");
        var output = Host.Output(() =>
        {
            if (report == "time")
                AchievementManager.ReportTimeProgress(value);
            else if (report == "tries")
                AchievementManager.ReportNextTryProgress(value);
            else if (report == "clean")
                AchievementManager.ReportPerfectClean(value);
            else
                AchievementManager.ReportBallMissed(value);
        });

        // Each unlocked tier prints one "ReportProgress <id> 100" line, so 299 seconds gives 0 and
        // 300 gives 1, which places the first time tier at 300.
        Assert.Equal(unlocked, Regex.Matches(output, "ReportProgress \\S+ 100").Count);
    }

    [Theory]
    [InlineData("press 540 1800\nrelease 540 1800", false)]
    [InlineData("press 540 400\nmove 300 1500\nrelease 300 1500", true)]
    [InlineData("press 540 400\nmove 0 400\nrelease 0 400", true)]
    public void AimIgnoresTheTopAndTurnsNoFurtherThanAllowed(string gesture, bool shot)
    {
        Host.Run(Host.ToGame);
        var output = Host.Run(gesture);

        // In every gesture the launcher must read z 0 afterwards, but only a press that starts
        // low, not at y 1800 near the top, fires a shot.
        Assert.Equal(0, GameObject.Find("PlayerBall").transform.rotation.eulerAngles.z, 3);
        Assert.Equal(shot, output.Contains("plays BallShoot"));
    }

    [Fact]
    public void AlternativeModeFlipsTheAim()
    {
        PlayerInput.AlternativeMode = true;
        Host.Run(Host.ToGame + "\npress 540 400\nmove 300 400");

        // Alternative mode mirrors the aim: the same move that gives z 300 in normal mode gives z
        // 60 here.
        Assert.Equal(60, GameObject.Find("PlayerBall").transform.rotation.eulerAngles.z, 3);
    }

    [Theory]
    [InlineData("click Menu/Canvas_Overlay/Play\nwait 1")]
    [InlineData(Host.ToGame + "\nkey Escape")]
    [InlineData(Host.ToGame + "\npress 540 400\nrelease 540 400\nwait 0.5")]
    public void NoShotDuringTheTutorialAPauseOrAVolley(string before)
    {
        // Each case leaves the game where a shot must be refused: during the tutorial, while
        // paused, or while a volley is still in flight.
        Host.Run(before);

        Assert.DoesNotContain("plays BallShoot", Host.Run("press 540 400\nrelease 540 400\nwait 0.5"));
    }
}
