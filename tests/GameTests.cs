/*
 * Checks gameplay and settings behaviour by sending Host command scripts and then reading scene
 * objects, static flags and PlayerPrefs. It covers the equipped ball's look, aiming and firing,
 * restart from the game-over coin, the pause menu and its sliders and switch, the tutorial's flow,
 * and settings that persist across a quit and restart. Each test starts from Host.Start with a new
 * prefs file, except the last, which restarts on the same file to read back what it saved.
 */
using System.Text.RegularExpressions;
using Scripts.Gameplay;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    private const string Settings = "UI/CanvasUI/Settings";

    public GameTests() => Host.Start();

    /// <summary>
    /// Counts how many balls a stretch of output fired, since every shot prints one "plays
    /// BallShoot" line.
    /// </summary>
    private static int Shots(string output) => Regex.Matches(output, "plays BallShoot").Count;

    [Fact]
    public void EquippedBallGivesTheBallsTheirPrefabAndColours()
    {
        // These settings are written before the game scene loads, so the balls spawned there must
        // pick them up: red ball colour gives green 0, and green particle colour gives green 1 on
        // both the ball trail and the Aim effect.
        SettingsManager.Instance.BallPrefab = BallPrefab.Smiley;
        SettingsManager.Instance.BallColor = new Color(1, 0, 0);
        SettingsManager.Instance.ParticleColor = new Color(0, 1, 0);
        Host.Run(Host.ToGame);
        var ball = GameObject.Find("Balls").transform.GetChild(0);

        // Unity names an instantiated prefab copy with a "(Clone)" suffix, so this name shows that
        // the Smiley prefab was used.
        Assert.Equal("Ball_smiley(Clone)", ball.gameObject.name);
        Assert.Equal(0, ball.GetComponent<SpriteRenderer>().color.g);
        Assert.Equal(1, ball.GetComponentInChildren<ParticleSystem>().main.startColor.color.g);
        Assert.Equal(1, GameObject.Find("Aim").GetComponent<ParticleSystem>().main.startColor.color.g);
    }

    [Fact]
    public void AimTurnsTheLauncherAndReleaseFiresTheVolley()
    {
        Host.Run(Host.ToGame + "\n" + Host.Volley(1));
        Host.Run("press 540 400\nmove 300 400");
        // Moving from x 540 to 300 at the same height turns the launcher to z 300, which is -60
        // degrees, and balls then fly up and to the right.
        Assert.Equal(300, GameObject.Find("PlayerBall").transform.rotation.eulerAngles.z, 3);

        // After one earlier volley there are two balls: the first leaves on release and the second
        // 0.2 s later, so each step prints exactly one shot.
        Assert.Equal(1, Shots(Host.Run("release 300 400")));
        Assert.Equal(1, Shots(Host.Run("wait 0.2")));
        var velocity = GameObject.Find("Balls").transform.GetChild(0).GetComponent<Rigidbody2D>().velocity;
        Assert.True(velocity.x > 0 && velocity.y > 0);
    }

    [Fact]
    public void CoinRestartsTheGameAtTheEndOfItsAnimation()
    {
        Host.Run(Host.ToGame);
        Host.Run(Host.ToGameOver);

        // The restart waits for the coin animation: nothing loads 0.5 s after the drag, and the
        // scene loads by 1.1 s, with time running again after the game-over pause.
        Assert.DoesNotContain("Scene 1 loaded", Host.Run("drag UI/CanvasUI/GameOver/Coin\nwait 0.5"));
        Assert.Contains("Scene 1 loaded", Host.Run("wait 0.6"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SettingsPauseTheGameAndSlidersStoreTheVolume()
    {
        Host.Run(Host.ToGame);
        var input = GameObject.Find("PlayerBall").GetComponent<PlayerInput>();
        // Escape is expected to stop the music, set timeScale to 0 and disable PlayerInput, and a
        // second Escape reverses all three.
        Assert.Contains("Audio stops BackgroundMusic", Host.Run("key Escape"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(input.enabled);

        Host.Run($"slide {Settings}/Sliders/VolumeMusic 0.15");
        // The music slider writes its value both to the live audio source and to the VolumeMusic
        // pref, so it holds after a restart.
        Assert.Equal(0.15f, MainAudioManager.Instance._audioPlayer.volume);
        Assert.Equal(0.15f, PlayerPrefs.GetFloat("VolumeMusic"));

        Assert.Contains("Audio plays BackgroundMusic", Host.Run("key Escape"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(input.enabled);
        Assert.Contains("Settings: active", Host.Run($"click UI/CanvasUI/SettingsButton\nshow {Settings}"));
        Assert.Contains("Settings: inactive", Host.Run($"click {Settings}/Resume\nshow {Settings}"));
    }

    [Fact]
    public void SliderPercentagesFollowTheirOwnScales()
    {
        Host.Run(Host.ToGame + "\nkey Escape");
        // Each value is the midpoint of its own slider's scale, so every slider must read "50.0 %"
        // even though the raw values differ, for example 0.15 on music against 0.5 on general.
        var values = new[] { ("VolumeGeneral", 0.5f), ("VolumeMusic", 0.15f), ("VolumeSFX", 0.075f), ("Sensitivity", -1f) };
        foreach (var (name, value) in values)
        {
            Host.Run($"slide {Settings}/Sliders/{name} {value}");
            Assert.Equal("50.0 %", GameObject.Find(name).transform.Find("Value").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void SwitchTapFlipsTheModeAndAnimates()
    {
        Host.Run(Host.ToGame + "\nkey Escape\nclick " + Settings + "/AlternativeMode");
        var slider = GameObject.Find("AlternativeMode").GetComponentInChildren<Slider>();

        // At 0.2 s the mode has already flipped while the switch's slider is still moving; by 0.6
        // s it must have settled at 1.
        Host.Run("wait 0.2");
        Assert.True(PlayerInput.AlternativeMode);
        Assert.InRange(slider.value, 0.01f, 0.99f);
        Host.Run("wait 0.4");
        Assert.Equal(1, slider.value);
    }

    [Fact]
    public void SwitchDragFlipsOnce()
    {
        // A drag over the switch must flip the mode just once: flipping twice would leave it off.
        Host.Run(Host.ToGame + "\nkey Escape\ndrag " + Settings + "/AlternativeMode");

        Assert.True(PlayerInput.AlternativeMode);
    }

    [Fact]
    public void TutorialGreetsClosesForGoodAndReplaysFromSettings()
    {
        var output = Host.Run("click Menu/Canvas_Overlay/Play\nwait 1\nshow Tutorial/Tab0/Text\nclick Tutorial/Tab0/Next\nwait 1\nshow Tutorial/Tab1");
        Assert.Contains($"text \"Welcome\\n{Social.localUser.userName}\"", output);
        Assert.Contains("Tab1: active, alpha 1,", output);
        // BlockInput stays set while the tutorial is open and clears when it closes, which is also
        // when the background music starts.
        Assert.True(PlayerInput.BlockInput);

        Assert.Contains("Audio plays BackgroundMusic", Host.Run("click Tutorial/Tab1/Next\nwait 1\nclick Tutorial/Tab8/Close"));
        Assert.False(PlayerInput.BlockInput);
        // Once closed, the tutorial stays hidden even after going back to the menu and pressing
        // Play again.
        Assert.Contains("Tutorial: inactive", Host.Run("click UI/CanvasUI/SettingsButton\nclick " + Settings + "/Menu\nclick Menu/Canvas_Overlay/Play\nwait 0.1\nshow Tutorial"));

        // The Tutorial button in settings reloads scene 1 and shows Tab0 again.
        output = Host.Run($"click UI/CanvasUI/SettingsButton\nclick {Settings}/Tutorial\nwait 1\nshow Tutorial/Tab0");
        Assert.Contains("Scene 1 loaded", output);
        Assert.Contains("Tab0: active, alpha 1,", output);
    }

    [Fact]
    public void NextDuringAFadeIsIgnored()
    {
        Host.Run("click Menu/Canvas_Overlay/Play\nwait 0.2\nclick Tutorial/Tab0/Next\nwait 1");

        // A Next click 0.2 s after Play, while the tab is still fading, is expected to leave
        // current at 1 after a further second.
        Assert.Equal(1, GameObject.Find("Tutorial").GetComponent<TutorialManager>().current);
    }

    [Fact]
    public void ProgressLastsAcrossRuns()
    {
        PlayerPrefs.SetInt("PlayerScore", 15);
        // With 15 points, buying Item1 leaves 5 and equips Smiley; the later asserts expect that,
        // along with the mode and sensitivity set here, to be read back from the same prefs file.
        Host.Run("click Menu/Canvas_Overlay/Shop\nclick Menu/Canvas_Overlay/ShopPanel/Content/Item1\n" + Host.ToGame + "\nkey Escape\nclick " + Settings + "/AlternativeMode");
        Host.Run($"slide {Settings}/Sliders/Sensitivity 2");
        Host.Output(Application.Quit);
        // keepPrefs reuses the current prefs path, so this second start reads what the quit saved
        // instead of opening a new file.
        Host.Start(keepPrefs: true);

        Assert.Equal(5, SettingsManager.Instance.Wallet.PlayerScore);
        Assert.True(SettingsManager.Instance.Wallet.IsItemUnlocked(1));
        Assert.Equal(BallPrefab.Smiley, SettingsManager.Instance.BallPrefab);
        Assert.Equal(2, SettingsManager.Instance.Sensitivity);
        Assert.True(PlayerInput.AlternativeMode);
        Assert.True(SettingsManager.Instance.PlayTime > 0);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialVisited"));
    }
}
