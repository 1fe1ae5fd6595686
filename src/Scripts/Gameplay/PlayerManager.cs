/*
 * Owns the player's balls: it creates them, fires them one after another in a volley, and gathers
 * them back once they land. Shoot resets the counters and starts ShootBallWithDelay. As each ball
 * reports through GroundBall, the first one to land stays where it is and the rest slide to the
 * player's x at local y 0 via MoveBallToStart, each ball adding one to _centered.
 * IsReadyToNextTurn becomes true once _centered matches _ballCount while Blocked and Grounded are
 * set. Awake also recolours the ball prefab and the player's own particles from the saved
 * settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Bloodstone.Core;

namespace Scripts.Gameplay
{
    public class PlayerManager : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Current amount of balls")]
        private int _ballCount = 0;

        [SerializeField]
        private uint _groundedBalls = 0;
        [SerializeField]
        private int _centered = 0;

        private Transform _ballParent;

        // block the player ability to shoot
        public bool Blocked { get; set; }
        public bool Grounded = true;
        private List<GameObject> _ballContainer = new List<GameObject>();

        public GameObject PrefabBall;

        [Range(0f, 2f)]
        public float shootDelay = 1f;

        [Range(1f, 5f)]
        public float moveToStartSpeed;

        [Range(0.1f, 1f)]
        public float ballFadeSpeed;

        private void Awake()
        {
            // setting color
            if (Singleton<SettingsManager>.Instance.Prefab != null)
                PrefabBall = Singleton<SettingsManager>.Instance.Prefab;

            // These writes change the prefab itself, so every ball AddBall instantiates afterwards
            // copies this colour and particle start colour.
            var spr = PrefabBall.GetComponent<SpriteRenderer>();
            spr.color = Singleton<SettingsManager>.Instance.BallColor;

            var sysColor = Singleton<SettingsManager>.Instance.ParticleColor;

            var sys = PrefabBall.GetComponentInChildren<ParticleSystem>();
            var mainModule = sys.main;
            mainModule.startColor = new ParticleSystem.MinMaxGradient(sysColor);

            // particles
            var p = GetComponentInChildren<ParticleSystem>();

             // particles
             var particles = new ParticleSystem.Particle[p.particleCount];
            // Particles already alive keep their old colour unless rewritten here; startColor on
            // the main module covers those emitted later.
            p.GetParticles(particles);

            for (var i = 0; i < p.particleCount; i++)
                particles[i].startColor = sysColor;

            p.SetParticles(particles, p.particleCount);

            mainModule = p.main;
            mainModule.startColor = new ParticleSystem.MinMaxGradient(sysColor);
        }

        void Start()
        {
            Blocked = true;
            Grounded = true;
            _ballParent = GameObject.Find("Balls").transform;

            AddBall();
            // AddBall has counted the first ball, so _centered is 1 here, and with Blocked and
            // Grounded true the player is ready for the first turn straight away.
            _centered = _ballCount;
        }

        // fired when ball touches ground
        public void GroundBall(GameObject o)
        {
            _groundedBalls++;

            // Shoot resets the counter to 0, so the first ball to land this volley is treated as
            // already in place: its particles are cleared and it counts as centered without
            // moving.
            if (_groundedBalls != 1)
                StartCoroutine("MoveBallToStart", o);
            else
            {
                var p = o.GetComponentInChildren<ParticleSystem>(true);
                p.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                _centered++;
            }
        }

        void Update()
        {

        }

        public void Shoot(Vector2 dir)
        {
            Blocked = true;
            Grounded = false;

            // GroundBall starts MoveBallToStart by name, and that is what lets this call stop any
            // balls still sliding from the previous volley.
            StopCoroutine("MoveBallToStart");
            StopCoroutine(ShootBallWithDelay(dir));
            _groundedBalls = 0;

            StartCoroutine(ShootBallWithDelay(dir));
            _centered = 0;

            foreach (var ball in _ballContainer)
            {
                var spr = ball.GetComponent<SpriteRenderer>();
                // MoveBallToStart fades each ball to zero alpha, so alpha is restored before the
                // volley flies.
                spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 1f);
            }
        }

        public void ResetBalls()
        {
            // count non-hitted balls
            var count = 0;

            foreach (var ball in _ballContainer)
            {
                if (!ball.GetComponent<BallBehaviour>().HittedThisTurn)
                    count++;

                // Each ball is placed 9.5 units above the player's local position with its
                // rotation cleared.
                ball.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 9.5f, transform.localPosition.z);
                ball.transform.rotation = Quaternion.Euler(0, 0, 0);
            }

            AchievementManager.ReportBallMissed(count);
        }

        public void AddBall()
        {
            _ballContainer.Add(Instantiate(PrefabBall, transform.position, transform.rotation, _ballParent));
            _ballCount++;
            _groundedBalls++;

            if (_ballCount > Singleton<SettingsManager>.Instance.HighestBallCount)
                Singleton<SettingsManager>.Instance.HighestBallCount = _ballCount;
        }

        public int GetBallsCount()
        {
            return _ballCount;
        }

        public bool IsReadyToNextTurn()
        {
            return _centered == _ballCount && Blocked && Grounded;
        }

        private void ShootBall(GameObject o, Vector2 dir)
        {
            o.GetComponent<Rigidbody2D>().simulated = true;
            o.GetComponentInChildren<ParticleSystem>().Play();

            Singleton<MainAudioManager>.Instance.PlayBallShoot();

            // PlayerInput passes x already negated, so this flip restores the aim direction.
            var finalDir = new Vector2(-dir.x, dir.y);

            var rb = o.GetComponent<Rigidbody2D>();
            rb.velocity = finalDir * 20.0f; // -dir is hotfix
            rb.simulated = true;
        }

        private IEnumerator ShootBallWithDelay(Vector2 dir)
        {
            // The timer starts full, so the first ball fires on the first frame. After that one
            // ball leaves every shootDelay seconds; for example, three balls with a delay of 1
            // fire at about 0, 1 and 2 s of scaled time. Count is read each frame, so a ball added
            // mid-volley is fired too.
            var timer = shootDelay;
            var fired = 0;

            while (fired != _ballContainer.Count)
            {
                timer += Time.deltaTime;

                if (timer >= shootDelay)
                {
                    ShootBall(_ballContainer[fired], dir);
                    fired++;
                    timer = 0.0f;
                }

                yield return null;
            }
        }

        private bool IsNear(Vector3 a, Vector3 b)
        {
            return Mathf.FloorToInt(a.x * 10) == Mathf.FloorToInt(b.x * 10) &&
                   Mathf.FloorToInt(a.y * 10) == Mathf.FloorToInt(b.y * 10) &&
                   Mathf.FloorToInt(a.z * 10) == Mathf.FloorToInt(b.z * 10);
        }

        private IEnumerator MoveBallToStart(GameObject o)
        {
            // position of parent(which have same x but y 0 and z with position of child)
            var center = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            var start = o.transform.localPosition;

            var rend = o.GetComponent<SpriteRenderer>();
            var startColor = rend.color;
            var targetColor = new Color(rend.color.r, rend.color.g, rend.color.b, 0);

            o.GetComponent<Rigidbody2D>().simulated = false;

            // Balls travel at 5 units per second, so a ball 2 units away takes 0.4 s; below 0.5
            // units the duration drops under 0.1 and the loop exits after its first frame.
            var duration = Vector3.Distance(center, start) / 5.0f;

            for (var t = 0f; t < 1; t += Time.deltaTime / duration)
            {

                o.transform.localPosition = Vector3.Lerp(start, center, t);
                rend.color = Color.Lerp(startColor, targetColor, t);

                yield return null;

                if (duration < 0.1f)
                    break;
            }

            var p = o.GetComponentInChildren<ParticleSystem>(true);
            p.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            _centered++;
        }

    }
}
