// Stand-in for the Unity engine, not Unity's code: the built-in components and inspector attributes
// that the game's scripts use. Nothing is rendered, played aloud or simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Prints which source plays or stops which clip, nothing when the clip is null.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool playOnAwake = true;

        public void Play()
        {
            if (clip != null)
                Console.WriteLine($"{gameObject.name} plays {clip.name}");
        }

        public void Stop()
        {
            if (clip != null)
                Console.WriteLine($"{gameObject.name} stops {clip.name}");
        }
    }

    public enum AnimatorUpdateMode
    {
        Normal,
        AnimatePhysics,
        UnscaledTime,
    }

    /// <summary>
    /// A trigger starts the clip that the host gave it; the clip runs in scaled or unscaled time by
    /// updateMode and sends its animation event to the object's scripts at its end.
    /// </summary>
    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;

        private readonly Dictionary<string, (float Length, string Event)> _clips = new Dictionary<string, (float, string)>();
        private readonly HashSet<string> _triggers = new HashSet<string>();
        private string _playing;
        private float _time;

        /// <summary>
        /// For the host: the clip that a trigger starts, and the animation event at its end.
        /// </summary>
        public void AddClip(string trigger, float length, string animationEvent) => _clips[trigger] = (length, animationEvent);

        public void SetTrigger(string name) => _triggers.Add(name);

        public void ResetTrigger(string name) => _triggers.Remove(name);

        private void Update()
        {
            if (_playing == null)
            {
                _playing = _clips.Keys.FirstOrDefault(_triggers.Contains);
                _triggers.Remove(_playing ?? "");
                _time = 0;
            }
            if (_playing == null)
                return;

            _time += updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            var clip = _clips[_playing];
            if (_time < clip.Length)
                return;

            _playing = null;
            gameObject.SendMessage(clip.Event);
        }
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear,
        StopEmitting,
    }

    /// <summary>
    /// Keeps its play, pause and stop state, its start colour and its particles; it emits none.
    /// </summary>
    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }
        }

        public struct MainModule
        {
            internal ParticleSystem System;

            public MinMaxGradient startColor
            {
                get { return System._startColor; }
                set { System._startColor = value; }
            }
        }

        public struct Particle
        {
            public Color startColor;
        }

        private MinMaxGradient _startColor = new MinMaxGradient(Color.white);
        private Particle[] _particles = new Particle[0];

        public MainModule main => new MainModule { System = this };

        public bool isPlaying { get; private set; }

        public bool isPaused { get; private set; }

        public bool isStopped => !isPlaying && !isPaused;

        public bool isEmitting => isPlaying;

        public int particleCount => _particles.Length;

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Pause()
        {
            isPlaying = false;
            isPaused = true;
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            isPlaying = isPaused = false;
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
                _particles = new Particle[0];
        }

        public int GetParticles(Particle[] particles)
        {
            var count = Math.Min(particles.Length, _particles.Length);
            Array.Copy(_particles, particles, count);
            return count;
        }

        public void SetParticles(Particle[] particles, int size) => _particles = particles.Take(size).ToArray();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public Vector2 velocity;
    }

    /// <summary>
    /// A contact as the physics engine reports it to each side: the other side's object.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class PropertyAttribute : Attribute
    {
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}
