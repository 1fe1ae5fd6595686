/*
 * Drives whole turns of play through Host command scripts and checks what they change in shared
 * game state: the level and ball count, wallet points from destroyed blocks, the game-over panel,
 * the perfect-clean popup, the last tutorial tab after a trial shot, and fast-forward. Most tests
 * reach the game scene with Host.ToGame first, so their assertions start from a run that has just
 * begun.
 */
using Scripts.Gameplay;
using Scripts.UserInterface;
using UnityEngine;
using Xunit;

public class GameLoopTests
{
    /// <summary>
    /// Host.Start points PlayerPrefs at a new temp file before starting, so wallet points and game
    /// counts asserted below carry nothing over from other tests.
    /// </summary>
    public GameLoopTests() => Host.Start();

    [Fact]
    public void LandedVolleyBeginsTheNextTurn()
    {
        Host.Run(Host.ToGame);
        var block = GameObject.Find("GameManager").transform.GetChild(0);
        var output = Host.Run(Host.Volley(1));

        // One landed volley takes the run from level 1 to 2 and adds a ball, so Balls holds 2
        // children, and the first block under GameManager is expected to sit at local y -1.
        Assert.Equal(2, GameManager.sLevel);
        Assert.Equal(-1, block.localPosition.y);
        Assert.Equal(2, GameObject.Find("Balls").transform.childCount);
        Assert.Contains("plays CollectBall", output);
        // A fresh press and release at the same point fires again, which shows that input is live
        // once the next turn begins.
        Assert.Contains("plays BallShoot", Host.Run("press 540 400\nrelease 540 400"));
    }

    [Fact]
    public void DestroyedBlockAddsAWalletPoint()
    {
        Host.Run(Host.ToGame);
        var output = Host.Run("hit 0 GameManager/#0");

        Assert.Contains("plays BlockExplosion", output);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerScore"));
    }

    [Fact]
    public void GameOverShowsLevelBallsAndBest()
    {
        Host.Run(Host.ToGame);
        Host.Run(Host.ToGameOver);
        var output = Host.Run("show UI/CanvasUI/GameOver/CurrentScore\nshow UI/CanvasUI/GameOver/CurrentStatus\nshow UI/CanvasUI/GameOver/HighestScore");

        Assert.Contains("text \"Your score: 5\"", output);
        Assert.Contains("text \"Your balls: 5\"", output);
        Assert.Contains("text \"Your highest score: 5\"", output);
        Assert.Equal(1, PlayerPrefs.GetInt("GamesCount"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ClearingEveryBlockShowsPerfectClean()
    {
        Host.Run(Host.ToGame + "\npress 540 400\nrelease 540 400");
        // These seven hits on GameManager/#0 are expected to leave no block, and the ground hit
        // then ends the volley, with 0.2 s for the popup to show.
        for (var i = 0; i < 7; i++)
            Host.Run("hit 0 GameManager/#0");
        Host.Run("hit 0 Ground\nwait 0.2");

        var perfectClean = GameObject.Find("UI").GetComponentInChildren<UIPerfectClean>();
        Assert.True(perfectClean.Showed);
        Host.Run("click UI/CanvasUI/PerfectClean");
        Assert.False(perfectClean.Showed);
    }

    [Fact]
    public void TryEndsWithTheLastTutorialTab()
    {
        Host.Run("click Menu/Canvas_Overlay/Play\nwait 1\nclick Tutorial/Tab7/Try\n" + Host.Volley(1));

        Assert.False(TutorialManager.Try);
        Assert.Contains("Tutorial/Tab8: active, alpha 1,", Host.Run("show Tutorial/Tab8"));
    }

    [Fact]
    public void FastForwardEndsAtTheNextTurn()
    {
        // The second press comes while the volley is still in flight, and after 0.5 s time is
        // expected to run six times faster with a raised music pitch; both must return to 1 once
        // the ball lands.
        Host.Run(Host.ToGame + "\npress 540 400\nrelease 540 400\npress 540 400\nwait 0.5");

        Assert.Equal(6, Time.timeScale);
        Assert.True(MainAudioManager.Instance._audioPlayer.pitch > 1);
        Host.Run("hit 0 Ground\nwait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, MainAudioManager.Instance._audioPlayer.pitch);
    }
}
