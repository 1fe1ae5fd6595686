/*
 * Turns mouse or touch input into aiming and shooting for the player object and, while a volley is
 * flying, into a double-tap speed-up. Update routes each frame: it only hides the aim particle
 * while BlockInput is set, runs HandleMouseInput and aiming while PlayerManager.Blocked is false,
 * and runs HandleDoubleClick while it is true. A press arms aiming, dragging rotates this object
 * through RotateAimingBall, and the release shoots along the object's up vector and sets Blocked,
 * which hands control to the double-click path.
 */
using Bloodstone.Core;
using UnityEngine;

namespace Scripts.Gameplay
{
    public class PlayerInput : Singleton<PlayerInput>
    {
        private PlayerManager _player;
        public static bool BlockInput = false;

        private delegate void HandleInput();

        private HandleInput InputHandler;

        private Vector2 _startPos;
        private Vector2 _currPos;
        private Vector2 _endPos;
        private bool _aiming = false;
        private ParticleSystem _aimParticle;

        [Range(0f, 90f)]
        [Tooltip("Minimum rotation to shoot(in degrees)")]
        public float MinimumRotation;

        [Range(1f, 4f)]
        public float MouseSensitivity;

        private float _doubleClickClock;
        private bool _doubleClick;
        private float _doubleClickTime = 0.25f;

        public static bool AlternativeMode
        {
            // Read from PlayerPrefs on every access, so a change made by the settings switch
            // applies from the next frame; a nonzero value mirrors horizontal aim.
            get { return PlayerPrefs.GetInt("input_alternative", 0) != 0; }
            set { PlayerPrefs.SetInt("input_alternative", value ? 1 : 0); }
        }

        
        void Awake()
        {
            _player = GetComponent<PlayerManager>();

            _aimParticle = GetComponentInChildren<ParticleSystem>();
            _aimParticle.Pause();
            _aimParticle.GetComponent<Renderer>().enabled = false;
        }

        void Start()
        {
            InputHandler += HandleMouseInput;
        }

        void Update()
        {
            if (BlockInput)
            {
                StopParticle();
                return;
            }

            if (!_player.Blocked)
            {
                InputHandler();

                if (_aiming)
                    Aim();
                else
                    StopParticle();
            }
            else
                HandleDoubleClick();      
        }

        /// <summary>
        /// Runs only while the volley is in flight. A tap within 0.25 s of the previous tap sets
        /// Time.timeScale to 6 and super speed on; the next turn sets both back.
        /// </summary>
        private void HandleDoubleClick()
        {
            _doubleClickClock += Time.deltaTime;

            // Ignore clicks after time
            if (_doubleClickClock <= _doubleClickTime && _doubleClick)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    _doubleClickClock = 0.0f;
                    Time.timeScale = 6f;
                    Singleton<MainAudioManager>.Instance.SetSuperSpeedMode(true);

                    _doubleClick = false;
                }
            }
            else
                _doubleClick = false;

            // you click
            if (Input.GetMouseButtonDown(0))
            {
                // This runs after the check above, so the press that triggered the speed-up also
                // sets the flag again and restarts the 0.25 s window.
                _doubleClickClock = 0f;
                _doubleClick = true;
            }
        }

        private void HandleMouseInput()
        {
            _currPos = Input.mousePosition;

            // ignore input near the top of the screen
            if (_currPos.y > Screen.height - 160)
                return;

            // press
            if (Input.GetMouseButtonDown(0) && !_aiming)
            {
                // Aim is measured from the screen centre, not from where the press landed.
                _startPos = new Vector2(Screen.width / 2f, Screen.height / 2f);
                _aiming = true;

                // double click
                _doubleClick = true;
                // Arms the double-click window from this press, so a tap shortly after the
                // release, once Blocked is set, can count as the second click.
                _doubleClickClock = 0;
            }

            // release
            if (Input.GetMouseButtonUp(0) && _aiming)
            {
                _endPos = Input.mousePosition;
                _aiming = false;

                var dir = new Vector2(_endPos.x - _startPos.x, _endPos.y - _startPos.y).normalized;

                if (AlternativeMode)
                    dir.x = -dir.x;

                if (dir == Vector2.zero)
                    dir = Vector2.up;

                // ShootBall negates x again, so the ball's velocity comes out as transform.up
                // times 20; for up = (0.6, 0.8) it is (12, 16).
                _player.Shoot(new Vector3(-transform.up.x, transform.up.y));
                _player.Blocked = true;
            }
        }

        private void Aim()
        {
            // aim mouse difference
            var dir = _startPos - _currPos;

            if (AlternativeMode)
                dir.x = -dir.x;

            // A negative y means the pointer is above the screen centre, and such drags neither
            // rotate the object nor show the particle.
            if (dir.y < 0.0f)
                return;

            if (_aimParticle.isPaused)
                StartParticle();

            RotateAimingBall(dir);
        }

        private void RotateAimingBall(Vector2 dir)
        {
            // rotation range
            var rot = new Quaternion();

            // A new angle of -dir.x / 4 * MouseSensitivity degrees is computed only while the
            // current z angle is within MinimumRotation of zero on either side.
            if (transform.rotation.eulerAngles.z < MinimumRotation)
                rot = Quaternion.Euler(0, 0, -dir.x / 4.0f * MouseSensitivity);
            else if (360.0f - transform.rotation.eulerAngles.z < MinimumRotation)
                rot = Quaternion.Euler(0, 0, -dir.x / 4.0f * MouseSensitivity);

            // The new angle is applied only if it also stays within MinimumRotation of zero; with
            // sensitivity 2 and dir.x 40 the angle is -20, eulerAngles.z reads 340, and 360 - 340
            // = 20 passes when MinimumRotation is above 20.
            if (rot.eulerAngles.z < MinimumRotation || 360.0f - rot.eulerAngles.z < MinimumRotation)
                transform.rotation = rot;
        }

        private void StopParticle()
        {
            _aimParticle.Pause();
            _aimParticle.GetComponent<Renderer>().enabled = false;
        }

        private void StartParticle()
        {
            _aimParticle.Play();
            _aimParticle.GetComponent<Renderer>().enabled = true;
        }

    }
}
