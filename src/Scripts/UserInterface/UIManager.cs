/*
 * Drives the in-game UI: it pauses and resumes play around a settings panel, shows the game-over
 * panel, binds four settings sliders to SettingsManager and starts Google sign-in. Awake looks up
 * the panels, the score texts and the PlayerBall's PlayerInput by fixed hierarchy names, so Start
 * and the later calls depend on those objects existing. Pausing stores Time.timeScale in
 * _lastTimeScale and sets it to 0, and resuming puts the stored value back. TurnOffPlayer and
 * TurnOnPlayer switch both the player's input and the settings button off and on around each
 * pause.
 */
using GooglePlayGames;
using Scripts.Gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

namespace Scripts.UserInterface
{
    public class UIManager : MonoBehaviour
    {
        public Button SettingsButton;
        private SettingsManager _settingsManager;
        private GameObject _settingsPanel;
        private GameObject _gameOverPanel;
        private GameObject _canvas;
        private Text _uiHighestScore;
        private Text _uiCurrentScore;
        private Text _uiCurrentStatus;

        private float _lastTimeScale = 1.0f;

        PlayerInput _playerInput;

        private void Awake()
        {
            _settingsManager = SettingsManager.Instance;

            _canvas = transform.Find("CanvasUI").gameObject;
            _settingsPanel = _canvas.transform.Find("Settings").gameObject;
            _gameOverPanel = _canvas.transform.Find("GameOver").gameObject;

            _playerInput = GameObject.Find("PlayerBall").GetComponent<PlayerInput>();

            _uiHighestScore = transform.Find("CanvasUI").Find("GameOver").Find("HighestScore").GetComponent<Text>();
            _uiCurrentScore = transform.Find("CanvasUI").Find("GameOver").Find("CurrentScore").GetComponent<Text>();
            _uiCurrentStatus = transform.Find("CanvasUI").Find("GameOver").Find("CurrentStatus").GetComponent<Text>();

            _settingsPanel.SetActive(false);
        }


        void Start()
        {
            Screen.orientation = ScreenOrientation.Portrait;

            ForceGoogleServiceConnect();

            var sliders = _settingsPanel.transform.Find("Sliders").gameObject;

            var slider = sliders.transform.Find("VolumeGeneral").GetComponent<Slider>();
            var generalText = slider.gameObject.transform.Find("Value").GetComponent<Text>();
            // The listener is added before slider.value is set, so setting the value runs it
            // whenever the value changes, writing the same setting back. The explicit text line
            // after it covers the case where the value is unchanged and no event fires.
            slider.onValueChanged.AddListener(delegate (float val)
                {
                    _settingsManager.VolumeGeneral = val;
                    // The P1 format multiplies by 100 and keeps one decimal, so 0.5 shows as 50.0
                    // percent, with the percent sign placed by the current culture.
                    generalText.text = val.ToString("P1");
                });
            slider.value = _settingsManager.VolumeGeneral;
            generalText.text = slider.value.ToString("P1");

            slider = sliders.transform.Find("VolumeMusic").GetComponent<Slider>();
            var musicText = slider.gameObject.transform.Find("Value").GetComponent<Text>();
            slider.onValueChanged.AddListener(delegate (float val)
                {
                    _settingsManager.VolumeMusic = val;
                    // Music is shown relative to 0.3, so a volume of 0.3 reads 100.0 percent and
                    // 0.15 reads 50.0 percent.
                    musicText.text = (val / 0.3f).ToString("P1");
                });
            slider.value = _settingsManager.VolumeMusic;
            musicText.text = (slider.value / 0.3f).ToString("P1");

            slider = sliders.transform.Find("VolumeSFX").GetComponent<Slider>();
            var sfxText = slider.gameObject.transform.Find("Value").GetComponent<Text>();
            slider.onValueChanged.AddListener(delegate (float val)
                {
                    _settingsManager.VolumeSFX = val;
                    // SFX is shown relative to 0.15, so a volume of 0.075 reads 50.0 percent.
                    sfxText.text = (val / 0.15f).ToString("P1");
                });
            slider.value = _settingsManager.VolumeSFX;
            sfxText.text = (slider.value / 0.15f).ToString("P1");

            slider = sliders.transform.Find("Sensitivity").GetComponent<Slider>();
            var senText = slider.gameObject.transform.Find("Value").GetComponent<Text>();
            slider.onValueChanged.AddListener(delegate (float val)
                {
                    _settingsManager.Sensitivity = val;
                    // Sensitivity maps through (val + 3) / 4, so -3 reads 0.0 percent, 0 reads
                    // 75.0 percent and 1 reads 100.0 percent.
                    senText.text = ((val + 3.0f) / 4.0f).ToString("P1");
                });
            slider.value = _settingsManager.Sensitivity;
            senText.text = ((slider.value + 3.0f) / 4.0f).ToString("P1");
        }


        void Update()
        {
            // On Android the back button arrives as Escape, so back toggles the settings panel, as
            // the settings button does, except over the game-over panel.
            if (Input.GetKeyDown(KeyCode.Escape) && !_gameOverPanel.activeInHierarchy)
            {
                if (_settingsPanel.activeInHierarchy)
                {
                    HideSettings();
                }
                else
                {
                    ShowSettings();
                }
            }
        }


        public void BackToMenu()
        {
            MainAudioManager.Instance.PlayGameOverAudioClip();
            // BackToMenu loads build index 0, while RestartGame here and StartGame in
            // MainMenuController both load index 1.
            SceneManager.LoadScene(0);
        }

        public void ShowSettings()
        {
            TurnOffPlayer();
            MainAudioManager.Instance.HoldSound();

            // The scale is saved before pausing so HideSettings can restore the prior rate.
            // TurnOffPlayer has just disabled the settings button, so a second press cannot
            // overwrite the saved value with 0.
            _lastTimeScale = Time.timeScale;
            Time.timeScale = 0;

            _settingsPanel.SetActive(true);
        }

        public void HideSettings()
        {
            TurnOnPlayer();
            MainAudioManager.Instance.PlayBackgroundAudioClip();

            Time.timeScale = _lastTimeScale;
            _settingsPanel.SetActive(false);
        }

        private void TurnOffPlayer()
        {
            _playerInput.enabled = false;
            SettingsButton.interactable = false;
        }

        private void TurnOnPlayer()
        {
            _playerInput.enabled = true;
            SettingsButton.interactable = true;
        }
        public void RestartGame()
        {
            SceneManager.LoadScene(1);
        }


        public void GameOver(int level, int balls)
        {
            TurnOffPlayer();

            // The game-over pause does not save the previous time scale, and Update ignores Escape
            // while this panel is active, so the back key cannot open settings over it.
            Time.timeScale = 0;
            _gameOverPanel.SetActive(true);

            // The level argument is what the player sees as the score; the highest value is read
            // from SettingsManager.HighestLevel, which this method does not update.
            _uiCurrentScore.text = $"Your score: {level}";
            _uiCurrentStatus.text = $"Your balls: {balls}";
            _uiHighestScore.text = $"Your highest score: {_settingsManager.HighestLevel}";
        }
        public void ShowLeaderboard()
        {
            ArcadeServices.Instance.ShowLeaderboard();
        }

        public void ForceGoogleServiceConnect()
        {
            //Local user authentication. First "prove" to the Play services client and subsequently, the game services back-end your identity.

            Social.localUser.Authenticate((bool result) => {
                if (result)
                    //Authentication succeeded
                    Debug.Log("Authenticated");
                else
                {
                    Debug.LogError("Not authenticated!");
                }
            });
        }

        public void CheckGoogleConnection()
        {
            if (Social.localUser.authenticated)
            {
            }
        }
    }
}
