/*
 * Checks the main menu through Host commands: Play, sign-in to Play Games services, the service
 * buttons, the exit panel, the shop and its purchases, and the flickering neon sign. Output lines
 * from the services and from "show" commands are matched as text, and the neon and wallet are also
 * read straight from their components and from SettingsManager.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests
{
    private const string Shop = "Menu/Canvas_Overlay/ShopPanel";

    public MenuTests() => Host.Start();

    [Fact]
    public void PlayLoadsTheGameScene()
    {
        Assert.Contains("Scene 1 loaded", Host.Run("click Menu/Canvas_Overlay/Play"));
        Assert.NotNull(GameObject.Find("PlayerBall"));
    }

    [Fact]
    public void StartSignsInAndTheMenuAuthenticatesToo()
    {
        // About 0.1 s after start the sign-in has finished, so Social.Active is the Play Games
        // platform and the local user counts as authenticated.
        Host.Run("wait 0.1");
        Assert.Same(PlayGamesPlatform.Instance, Social.Active);
        Assert.True(Social.localUser.authenticated);

        Host.Run(Host.ToGame + "\nkey Escape");
        PlayGamesPlatform.Instance.SignOut();
        // After a sign-out in game, returning to the menu must sign in again, which prints "signed
        // in as".
        Assert.Contains("signed in as", Host.Run("click UI/CanvasUI/Settings/Menu\nwait 0.1"));
    }

    [Fact]
    public void ServiceButtonsSignInThenOpenTheirViews()
    {
        Host.Run("wait 0.1");
        PlayGamesPlatform.Instance.SignOut();

        // While signed out, each service button must sign in before opening its view, so the order
        // must be sign-in, achievements, sign-in, leaderboard.
        Assert.Matches("(?s)signed in.*achievements:.*signed in.*leaderboard:", Host.Run("click Menu/Canvas_Overlay/Achievements\nclick Menu/Canvas_Overlay/Highscores"));
    }

    [Fact]
    public void ExitPanelClosesOnNoAndQuitsSavingOnYes()
    {
        var output = Host.Run("key Escape\nshow Menu/Canvas_Overlay/ExitPanel\nclick Menu/Canvas_Overlay/ExitPanel/No\nshow Menu/Canvas_Overlay/ExitPanel");
        Assert.Contains("ExitPanel: active", output);
        Assert.Contains("ExitPanel: inactive", output);

        output = Host.Run("click Menu/Canvas_Overlay/Exit\nclick Menu/Canvas_Overlay/ExitPanel/Yes");
        // Quitting through Yes signs out and then reports a score of 0 to the highscores
        // leaderboard, and the prefs file must already hold the saved shop state.
        Assert.Matches($"(?s)signed out.*ReportScore 0 to {ArcadeSniperResources.leaderboard_highscores}", output);
        Assert.True(Engine.HasQuit);
        Assert.Contains("ShopItem:0", File.ReadAllText(PlayerPrefs.Path));
    }

    [Fact]
    public void ShopShowsTheWalletCostsAndOwnedItems()
    {
        PlayerPrefs.SetInt("PlayerScore", 25);
        var output = Host.Run($"click Menu/Canvas_Overlay/Shop\nshow {Shop}/Wallet/WalletBallance\nshow {Shop}/Content/Item0\nshow {Shop}/Content/Item0/OwnIcon\nshow {Shop}/Content/Item1/Cost\nshow {Shop}/Content/Item1");

        // Opening the shop unlocks the first_time_in_big_city achievement in full.
        Assert.Contains($"ReportProgress {ArcadeSniperResources.achievement_first_time_in_big_city} 100", output);
        Assert.Contains("WalletBallance: active, text \"25\"", output);
        // The owned Item0 is drawn at full white with its OwnIcon, while the unbought Item1 shows
        // its cost of 10 and a dimmed, half-transparent tint.
        Assert.Contains("Item0: active, interactable True, colour RGBA(1.000, 1.000, 1.000, 1.000)", output);
        Assert.Contains("Item0/OwnIcon: active", output);
        Assert.Contains("Item1/Cost: active, text \"Cost: 10\"", output);
        Assert.Contains("Item1: active, interactable True, colour RGBA(0.588, 0.588, 0.588, 0.502)", output);
    }

    [Fact]
    public void BuyingTakesPointsAndEquipsOnlyWhenTheySuffice()
    {
        PlayerPrefs.SetInt("PlayerScore", 15);
        // With 15 points, Item2 at cost 20 must be refused, leaving its cost label, while Item1 at
        // cost 10 is bought, leaving 5.
        var output = Host.Run($"click Menu/Canvas_Overlay/Shop\nclick {Shop}/Content/Item2\nclick {Shop}/Content/Item1\nshow {Shop}/Wallet/WalletBallance\nshow {Shop}/Content/Item0\nshow {Shop}/Content/Item1\nshow {Shop}/Content/Item2/Cost");

        Assert.Contains("WalletBallance: active, text \"5\"", output);
        // Item0, still owned but no longer equipped, takes a lighter grey tint than a locked item,
        // and the newly equipped Item1 turns white.
        Assert.Contains("Item0: active, interactable True, colour RGBA(0.824, 0.824, 0.824, 0.784)", output);
        Assert.Contains("Item1: active, interactable True, colour RGBA(1.000, 1.000, 1.000, 1.000)", output);
        Assert.Contains("Item2/Cost: active, text \"Cost: 20\"", output);
        Assert.Contains($"ReportProgress {ArcadeSniperResources.achievement_lookin_good} 100", output);
        Assert.Equal(BallPrefab.Smiley, SettingsManager.Instance.BallPrefab);
        Assert.Equal(1, SettingsManager.Instance.CurrentBall);
        // Equipping Item1 sets the prefab, the current index and a ball colour whose green is 0.9.
        Assert.Equal(0.9f, SettingsManager.Instance.BallColor.g, 3);
    }

    [Fact]
    public void ShopFindsAWalletLaidUnderItsContent()
    {
        var shop = GameObject.Find("Menu").transform.Find("Canvas_Overlay").Find("ShopPanel");
        // The Wallet is moved under Content before the shop opens, so the balance must be found
        // wherever it sits, without any exception in the output.
        shop.Find("Wallet").SetParent(shop.Find("Content"));
        PlayerPrefs.SetInt("PlayerScore", 25);

        var output = Host.Run($"click Menu/Canvas_Overlay/Shop\nshow {Shop}/Content/Wallet/WalletBallance");
        Assert.Contains("WalletBallance: active, text \"25\"", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void NeonFlickersAndAClickSwitchesIt()
    {
        var neon = GameObject.Find("Neon").GetComponent<NeonBlinkBehaviour>();
        var seen = 0;
        for (var i = 0; i < 40; i++)
        {
            Host.Run("wait 0.1");
            // Bit 1 marks a sample with the light on and bit 2 one with it off, so 3 means both
            // states showed up within 4 s.
            seen |= neon.IsOn ? 1 : 2;
        }
        Assert.Equal(3, seen);

        var on = neon.IsOn;
        Host.Run("click Menu/Canvas_Overlay/Neon");
        Assert.NotEqual(on, neon.IsOn);
    }

    [Fact]
    public void FifthClickBreaksTheNeonUntilItRecovers()
    {
        var neon = GameObject.Find("Neon").GetComponent<NeonBlinkBehaviour>();
        for (var i = 0; i < 5; i++)
            Host.Run("click Menu/Canvas_Overlay/Neon");
        // After five clicks and 4 s, a sixth click must leave the sign off.
        Host.Run("wait 4\nclick Menu/Canvas_Overlay/Neon");
        Assert.False(neon.IsOn);

        // After 1.1 s more the sign has recovered and a click toggles it again.
        Host.Run("wait 1.1");
        var on = neon.IsOn;
        Host.Run("click Menu/Canvas_Overlay/Neon");
        Assert.NotEqual(on, neon.IsOn);
    }
}
