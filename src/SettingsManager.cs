/*
 * Keeps player settings and progress in PlayerPrefs and pushes changes out to the systems that use
 * them. Most properties read PlayerPrefs on each get. Their setters also update audio sources,
 * PlayerInput sensitivity, achievement progress or the leaderboard. Each block-destroy event adds
 * one to the wallet score through a listener added in OnEnable, and OnDisable saves PlayerPrefs
 * and reports the stored high score.
 */
using Bloodstone.Core;
using Bloodstone.Core.EventSystem;
using Scripts.Gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsManager : Singleton<SettingsManager>
{
    public PlayerWallet Wallet;

    public int GamesCount
    {
        get { return PlayerPrefs.GetInt("GamesCount", 0); }
        set
        {
            PlayerPrefs.SetInt("GamesCount", value);

            // Reports the stored value read back through the getter, which now equals value.
            AchievementManager.ReportNextTryProgress(GamesCount);
        }
    }

    public int CurrentBall
    {
        get { return PlayerPrefs.GetInt("CurrentBall", 0); }
        set { PlayerPrefs.SetInt("CurrentBall", value); }
    }

    public float PlayTime
    {
        get { return PlayerPrefs.GetFloat("PlayTime", 0); }
        set
        {
            PlayerPrefs.SetFloat("PlayTime", value);

            AchievementManager.ReportTimeProgress(PlayTime);
        }
    }

    public Color BallColor
    {
        get
        {
            // Colours are stored as four separate float keys; with nothing saved, every channel
            // defaults to 1, giving opaque white.
            return new Color(PlayerPrefs.GetFloat("BallColorR", 1f),
                             PlayerPrefs.GetFloat("BallColorG", 1f),
                             PlayerPrefs.GetFloat("BallColorB", 1f),
                             PlayerPrefs.GetFloat("BallColorA", 1f));
        }

        set
        {
            PlayerPrefs.SetFloat("BallColorR", value.r);
            PlayerPrefs.SetFloat("BallColorG", value.g);
            PlayerPrefs.SetFloat("BallColorB", value.b);
            PlayerPrefs.SetFloat("BallColorA", value.a);
        }
    }

    public Color ParticleColor
    {
        get
        {
            return new Color(PlayerPrefs.GetFloat("ParticleColorR", 1f),
                             PlayerPrefs.GetFloat("ParticleColorG", 1f),
                             PlayerPrefs.GetFloat("ParticleColorB", 1f),
                             PlayerPrefs.GetFloat("ParticleColorA", 1f));
        }

        set
        {
            PlayerPrefs.SetFloat("ParticleColorR", value.r);
            PlayerPrefs.SetFloat("ParticleColorG", value.g);
            PlayerPrefs.SetFloat("ParticleColorB", value.b);
            PlayerPrefs.SetFloat("ParticleColorA", value.a);
        }
    }

    public BallPrefab BallPrefab
    {
        // The enum is saved as its integer value, and a missing key yields the enum's zero value.
        get { return (BallPrefab)PlayerPrefs.GetInt("BallPrefabId", 0); }
        set { PlayerPrefs.SetInt("BallPrefabId", (int)value); }
    }

    public GameObject Prefab
    {
        // Resolves the saved id through ResourceBank.BallPrefabs; PlayerManager swaps its ball
        // prefab for this when it is not null.
        get { return ResourceBank.BallPrefabs[BallPrefab]; }
    }

    public void Awake()
    {
        // AddPlayerScore and ShopItem use Wallet directly, so it has to be set before a score
        // event or a shop call reaches it.
        Wallet = Singleton<PlayerWallet>.Instance;
    }

    private void OnEnable()
    {
        Singleton<EventManager>.Instance.AddListener<OnBlockDestroyEvent>((OnBlockDestroyEvent e) =>
        {
            AddPlayerScore();
        });
    }

    private void OnDisable()
    {
        // Writes pending PlayerPrefs changes to disk, then reports HighestLevel to the high score
        // leaderboard and ignores the result.
        PlayerPrefs.Save();

        Social.ReportScore(HighestLevel, ArcadeSniperResources.leaderboard_highscores, (bool success) => { });
    }

    // Properties

    private static float _musicVolumeMax = 0.3f;
    /// <summary>
    /// Ceilings applied by VolumeGeneral and used as defaults by VolumeMusic and VolumeSFX.
    /// </summary>
    private static float _sfxVolumeMax = 0.15f;

    public float VolumeGeneral
    {
        get { return PlayerPrefs.GetFloat("VolumeGeneral", 1f); }
        set
        {
            // Scales the ceilings by the slider value, so 0.5 gives music 0.15 and each sound
            // effect 0.075. These writes replace whatever VolumeMusic or VolumeSFX last set.
            Singleton<MainAudioManager>.Instance._audioPlayer.volume = _musicVolumeMax * value;
            Singleton<MainAudioManager>.Instance.BallShoot.volume = _sfxVolumeMax * value;
            Singleton<MainAudioManager>.Instance.BallCollect.volume = _sfxVolumeMax * value;
            Singleton<MainAudioManager>.Instance.BallReflect.volume = _sfxVolumeMax * value;
            Singleton<MainAudioManager>.Instance.BlockExplosion.volume = _sfxVolumeMax * value;

            PlayerPrefs.SetFloat("VolumeGeneral", value);
        }
    }

    public float VolumeMusic
    {
        get { return PlayerPrefs.GetFloat("VolumeMusic", _musicVolumeMax); }
        set
        {
            // Unlike VolumeGeneral, the value is applied as is, without the 0.3 ceiling.
            Singleton<MainAudioManager>.Instance._audioPlayer.volume = value;

            PlayerPrefs.SetFloat("VolumeMusic", value);
        }
    }

    public float VolumeSFX
    {
        get { return PlayerPrefs.GetFloat("VolumeSFX", _sfxVolumeMax); }
        set
        {
            PlayerPrefs.SetFloat("VolumeSFX", value);

            Singleton<MainAudioManager>.Instance.BallShoot.volume = value;
            Singleton<MainAudioManager>.Instance.BallCollect.volume = value;
            Singleton<MainAudioManager>.Instance.BallReflect.volume = value;
            Singleton<MainAudioManager>.Instance.BlockExplosion.volume = value;
        }
    }

    public float Sensitivity
    {
        get { return PlayerPrefs.GetFloat("Sensitivity", 1f); }
        set
        {
            PlayerPrefs.SetFloat("Sensitivity", value);

            // RotateAimingBall multiplies the aim angle by MouseSensitivity, so the new value
            // takes effect on the next drag.
            PlayerInput.Instance.MouseSensitivity = value;
        }
    }

    public int HighestLevel
    {
        get { return PlayerPrefs.GetInt("Highscore", 0); }
        set
        {
            // The value goes to the leaderboard on every set, not only when it beats the stored
            // one.
            Social.ReportScore(value, ArcadeSniperResources.leaderboard_highscores, (bool success) => { });

            PlayerPrefs.SetInt("Highscore", value);
        }
    }

    public int HighestBallCount
    {
        get { return PlayerPrefs.GetInt("HighestBallCount", 0); }
        set
        {
            AchievementManager.ReportBallsProgress();

            PlayerPrefs.SetInt("HighestBallCount", value);
        }
    }

    private void AddPlayerScore()
    {
        Wallet.PlayerScore++;
    }
}
