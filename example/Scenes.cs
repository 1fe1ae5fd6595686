// The host's part, as Unity would load it from the scene files: builds the objects of the two
// scenes with the components, inspector values and button wirings that the scripts look up
// (../shared/scenes.md), and the assets that Resources.Load asks for, blank placeholders.
using System;
using System.Linq;
using Scripts.Gameplay;
using Scripts.UserInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The assets are built on the first Register only. Later calls reuse them, while the scenes
    /// are added every time.
    /// </summary>
    private static bool _assets;

    public static void Register()
    {
        if (!_assets)
            Engine.Build(Assets);

        _assets = true;
        SceneManager.AddScene(0, Menu);
        SceneManager.AddScene(1, Game);
    }

    private static void Assets()
    {
        // Ten prefabs: Ball, Ball_smiley, then Ball_2 to Ball_9.
        foreach (var name in new[] { "Ball", "Ball_smiley" }.Concat(Enumerable.Range(2, 8).Select(i => $"Ball_{i}")))
        {
            var ball = new GameObject(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BallBehaviour));
            // The ball's particle colour is read from this child through GetComponentInChildren.
            Child("Particles", ball, typeof(ParticleSystem), typeof(Renderer));
            Resources.Add($"Prefabs/{name}", ball);
        }

        foreach (var name in new[] { "GameOver", "BackgroundMusic", "BallShoot", "CollectBall", "Reflection", "BlockExplosion" })
            Resources.Add($"SFX/{name}", new AudioClip { name = name });
    }

    private static void Menu()
    {
        // These names and parents form the paths the commands use, such as
        // Menu/Canvas_Overlay/Play.
        var menu = new GameObject("Menu", typeof(MainMenuController)).GetComponent<MainMenuController>();
        var canvas = Child("Canvas_Overlay", menu.gameObject);
        AddButton("Play", canvas, menu.StartGame);
        AddButton("Achievements", canvas, menu.ShowAchievements);
        AddButton("Highscores", canvas, menu.ShowHighscores);
        AddButton("Shop", canvas, menu.ShowShop);
        AddButton("Exit", canvas, () => menu.ShowExitPanel(true));

        var neon = Child("Neon", canvas, typeof(Image), typeof(NeonBlinkBehaviour)).GetComponent<NeonBlinkBehaviour>();
        neon.SpriteOn = new Sprite { name = "NeonOn" };
        neon.SpriteOff = new Sprite { name = "NeonOff" };
        Child("Sparks", neon.gameObject, typeof(ParticleSystem));
        Child("Smoke", neon.gameObject, typeof(ParticleSystem));

        var exit = Child("ExitPanel", canvas);
        AddButton("Yes", exit, menu.ExitApplication);
        AddButton("No", exit, () => menu.ShowExitPanel(false));
        // The exit panel starts hidden. Escape or the Exit button shows it.
        exit.SetActive(false);

        var shop = Child("ShopPanel", canvas, typeof(ShopController));
        // "WalletBallance" is spelt as the scripts and tests look it up.
        Child("WalletBallance", Child("Wallet", shop), typeof(Text));
        var content = Child("Content", shop);
        for (var i = 0; i < 10; i++)
        {
            var item = Child($"Item{i}", content, typeof(Button), typeof(ShopItem)).GetComponent<ShopItem>();
            item.ItemId = i;
            item.BallPrefab = (BallPrefab)i;
            // Item i has colour (1, 1 − i/10, i/10) and costs i × 10. For example, item 1 is (1,
            // 0.9, 0.1) and costs 10, and item 2 costs 20.
            item.BallColor = new Color(1, 1 - i / 10f, i / 10f);
            item.ParticleColor = new Color(i / 10f, 1, 1);
            item.ScoreToUnlock = i * 10;
            Child("Cost", item.gameObject, typeof(Text));
            Child("OwnIcon", item.gameObject, typeof(Image));
        }
        AddButton("Close", shop, () => shop.SetActive(false));
        shop.SetActive(false);

        Audio();
    }

    private static void Game()
    {
        var player = new GameObject("PlayerBall", typeof(PlayerManager), typeof(PlayerInput));
        var manager = player.GetComponent<PlayerManager>();
        // The Game scene needs the "Prefabs/Ball" asset, which Register builds before any scene is
        // added.
        manager.PrefabBall = (GameObject)Resources.Load("Prefabs/Ball");
        manager.shootDelay = 0.1f;
        var input = player.GetComponent<PlayerInput>();
        input.MinimumRotation = 80;
        input.MouseSensitivity = 1;
        Child("Aim", player, typeof(ParticleSystem), typeof(Renderer));
        new GameObject("Balls");
        new GameObject("Ground");
        // The same Block object is both a scene object and the "Prefabs/Block" asset.
        var block = new GameObject("Block", typeof(Block));
        Child("Text", block, typeof(Text));
        Resources.Add("Prefabs/Block", block);
        var game = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
        game.BlockPrefab = block;
        game.Rows = 5;

        var ui = new GameObject("UI", typeof(UIManager)).GetComponent<UIManager>();
        var canvas = Child("CanvasUI", ui.gameObject);
        ui.SettingsButton = AddButton("SettingsButton", canvas, ui.ShowSettings);
        var settings = Child("Settings", canvas);
        var sliders = Child("Sliders", settings);
        foreach (var name in new[] { "VolumeGeneral", "VolumeMusic", "VolumeSFX", "Sensitivity" })
            Child("Value", Child(name, sliders, typeof(Slider)), typeof(Text));
        var slider = Child("Slider", Child("AlternativeMode", settings, typeof(SwitchBehaviour)), typeof(Slider)).GetComponent<Slider>();
        slider.fillRect = (RectTransform)Child("Fill", slider.gameObject, typeof(RectTransform), typeof(CanvasGroup)).transform;
        // The Tutorial button's lambda captures this variable, so it sees the manager assigned
        // further down. A click before that assignment would meet null.
        TutorialManager tutorial = null;
        AddButton("Resume", settings, ui.HideSettings);
        AddButton("Tutorial", settings, () => tutorial.ShowTutorial());
        AddButton("Leaderboard", settings, ui.ShowLeaderboard);
        AddButton("Menu", settings, ui.BackToMenu);

        var gameOver = Child("GameOver", canvas);
        foreach (var name in new[] { "CurrentScore", "CurrentStatus", "HighestScore" })
            Child(name, gameOver, typeof(Text));
        var coin = Child("Coin", gameOver, typeof(Animator), typeof(DragCoinBehaviour), typeof(CoinRestartController));
        // A clip named ResetTrigger, given the value 1 and the message OnAnimationEnded. The coin
        // test expects the reload between 0.5 s and 1.1 s after a drag.
        coin.GetComponent<Animator>().AddClip("ResetTrigger", 1, "OnAnimationEnded");
        coin.GetComponent<DragCoinBehaviour>().Animator = coin.GetComponent<Animator>();
        var restart = coin.GetComponent<CoinRestartController>();
        // The event is created here before a listener is added, since AddListener on a null
        // UnityEvent would throw.
        restart.OnAnimationEnd = new UnityEvent();
        restart.OnAnimationEnd.AddListener(ui.RestartGame);
        AddButton("Menu", gameOver, ui.BackToMenu);
        AddButton("Leaderboard", gameOver, ui.ShowLeaderboard);
        gameOver.SetActive(false);
        Child("Panel", Child("PerfectClean", canvas, typeof(UIPerfectClean)));

        tutorial = new GameObject("Tutorial", typeof(Canvas), typeof(TutorialManager)).GetComponent<TutorialManager>();
        // There are nine tabs, all starting at alpha 0. Tabs 0 to 7 get a Next button, tab 7 also
        // gets Try, and tab 8 gets only Close.
        tutorial.Tabs = new GameObject[9];
        for (var i = 0; i < 9; i++)
        {
            tutorial.Tabs[i] = Child($"Tab{i}", tutorial.gameObject, typeof(CanvasGroup));
            tutorial.Tabs[i].GetComponent<CanvasGroup>().alpha = 0;
            if (i < 8)
                AddButton("Next", tutorial.Tabs[i], tutorial.ShowNextTab);
        }
        Child("Text", tutorial.Tabs[0], typeof(Text));
        Child("Particles", tutorial.Tabs[3], typeof(ParticleSystem), typeof(Renderer));
        AddButton("Try", tutorial.Tabs[7], tutorial.TryIt);
        AddButton("Close", tutorial.Tabs[8], tutorial.CloseTutorial);

        Audio();
    }

    /// <summary>
    /// Both scenes get their own Audio object with FadeToSuperSpeed 2.
    /// </summary>
    private static void Audio() => new GameObject("Audio", typeof(MainAudioManager)).GetComponent<MainAudioManager>().FadeToSuperSpeed = 2;

    private static Button AddButton(string name, GameObject parent, UnityAction call)
    {
        var button = Child(name, parent, typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }

    private static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        var o = new GameObject(name, components);
        o.transform.SetParent(parent.transform);
        return o;
    }
}
