using Bloodstone.Core;
using Scripts.UserInterface;
using UnityEngine;

namespace Scripts.Gameplay
{
    /// <summary>
    /// Runs the turns: once the volley is back, the last turn ends and the next one begins with the
    /// blocks a row lower and a new top row. A block in the bottom row ends the game.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// The current level, 0 from the scene's Awake until the first turn begins.
        /// </summary>
        public static int sLevel;

        public GameObject BlockPrefab;

        [Tooltip("Columns of a row of blocks")]
        public int Columns = 7;

        [Tooltip("Rows from the top one to the bottom one, where a block ends the game")]
        public int Rows = 8;

        private PlayerManager _player;
        private UIManager _ui;
        private UIPerfectClean _perfectClean;
        private Transform _balls;
        private bool _gameOver;
        private float _playTime;

        private void Awake()
        {
            sLevel = 0;
            // RestartGame comes from the game-over panel, where time is stopped.
            Time.timeScale = 1f;
        }

        private void Start()
        {
            _player = FindObjectOfType<PlayerManager>();
            _ui = FindObjectOfType<UIManager>();
            _perfectClean = FindObjectOfType<UIPerfectClean>();
            _balls = GameObject.Find("Balls").transform;
        }

        private void Update()
        {
            _playTime += Time.unscaledDeltaTime;

            if (!_gameOver && _player.IsReadyToNextTurn())
                NextTurn();
        }

        private void OnDisable()
        {
            Singleton<SettingsManager>.Instance.PlayTime += _playTime;
            _playTime = 0;
        }

        private void NextTurn()
        {
            // The first turn begins without a volley to end.
            if (sLevel > 0)
                EndTurn();

            sLevel++;
            AchievementManager.ReportLevelProgress();

            for (var i = 0; i < transform.childCount; i++)
            {
                var block = transform.GetChild(i);
                block.localPosition = new Vector3(block.localPosition.x, block.localPosition.y - 1);
                _gameOver |= -block.localPosition.y >= Rows - 1;
            }

            if (_gameOver)
            {
                GameOver();
                return;
            }

            // Some random columns, at least one.
            var column = Random.Range(0, Columns);
            for (var i = 0; i < Columns; i++)
            {
                if (i != column && Random.Range(0, 2) == 0)
                    continue;

                var block = Instantiate(BlockPrefab, transform);
                block.transform.localPosition = new Vector3(i - (Columns - 1) / 2f, 0);
                block.GetComponent<Block>().Hits = sLevel;
            }

            _player.Blocked = false;
        }

        private void EndTurn()
        {
            Time.timeScale = 1f;
            Singleton<MainAudioManager>.Instance.SetSuperSpeedMode(false);

            _player.ResetBalls();
            foreach (var ball in _balls.GetComponentsInChildren<BallBehaviour>())
                ball.HittedThisTurn = false;

            _player.AddBall();
            Singleton<MainAudioManager>.Instance.PlayBallCollect();

            if (transform.childCount == 0)
            {
                _perfectClean.Show();
                AchievementManager.ReportPerfectClean(sLevel);
            }

            if (TutorialManager.Try && sLevel >= TutorialManager.TryLevel)
                TutorialManager.EndOfTry();
        }

        private void GameOver()
        {
            var settings = Singleton<SettingsManager>.Instance;
            settings.GamesCount++;
            if (sLevel > settings.HighestLevel)
                settings.HighestLevel = sLevel;

            _ui.GameOver(sLevel, _player.GetBallsCount());
        }
    }
}
