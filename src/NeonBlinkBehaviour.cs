/*
 * Blinks a UI Image between an on and an off sprite and colour on random timers, and lets clicks
 * toggle it until enough clicks break it for a while. Update runs one of three phases each frame:
 * recovering, counting down the on time, or counting down the off time. TurnOn and TurnOff swap
 * the look and roll the next duration. Each click toggles through SwitchNeon, but the click that
 * reaches ClicksToBreak calls BreakNeon instead, which plays every child particle system, forces
 * the off look and starts recovery. The click count resets only when recovery ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NeonBlinkBehaviour : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    // Settings
    [Header("Settings")]
    public bool IsOn;
    public bool SwitchOnClick = true;
    public int ClicksToBreak = 5;
    public Color ColorOn = Color.white;
    public Color ColorOff = Color.white;


    [Space(10)]
    [Header("Image Settings")]
    public Sprite SpriteOn;
    public Sprite SpriteOff;

    // Other
    private Image _image;
    private bool _inRecover;
    private int _clickCount;

    // Particles to rid
    private ParticleSystem[] _particles;

    [Space(10)]
    [Header("Time settings")]
    [Range(0, 5)]
    public float MinimumTimeOff = 0.3f;     // Min amount of time to stay off
    [Range(0, 5)]
    public float MaximumTimeOff = 0.7f;     // Max amount of time to stay off
    [Range(0, 5)]
    public float MinimumTimeOn = 1f;        // Min amount of time to stay on
    [Range(0, 5)]
    public float MaximumTimeOn = 3f;        // Max amount of time to stay on

    public float RecoverTime = 5f;          // Amount of time to recover from breaking

    [Space(10)]
    [Header("Current time preview")]
    [ReadOnly]
    public float TimeOff = 0.5f;
    [ReadOnly]
    public float TimeOn = 2f;

    private float _timerOn;
    private float _timerOff;
    private float _timerRecover;

    #region Unity Methods
    void Awake()
    {
        _image = GetComponent<Image>();
        _particles = GetComponentsInChildren<ParticleSystem>();
        // Awake inverts the inspector value, so IsOn set true in the inspector starts the light
        // off, with a freshly rolled TimeOff.
        SwitchNeon();
    }

    void Update()
    {
        // While recovering, the light keeps the off look set by BreakNeon, no blink timing runs,
        // and OnPointerClick ignores clicks.
        if (_inRecover)
        {
            _timerRecover += Time.deltaTime;

            if (_timerRecover >= RecoverTime)
            {
                _inRecover = false;
                _timerRecover = 0f;
                _clickCount = 0;
            }
        }
        else if (IsOn)
        {
            // Each branch zeroes the other phase's timer, so a phase started by a click also
            // counts from zero.
            _timerOff = 0f;
            _timerOn += Time.deltaTime;

            if (_timerOn >= TimeOn)
            {
                TurnOff();
                _timerOn = 0;
            }
        }
        else
        {
            _timerOn = 0f;
            _timerOff += Time.deltaTime;

            if (_timerOff >= TimeOff)
            {
                TurnOn();
                _timerOff = 0;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (SwitchOnClick && !_inRecover)
        {
            _clickCount++;

            if (_clickCount >= ClicksToBreak)
                BreakNeon();
            else
                SwitchNeon();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }
    #endregion

    #region Helper Methods
    private void SwitchNeon()
    {
        if (IsOn)
            TurnOff();
        else
            TurnOn();
    }

    private void TurnOff()
    {
        // Turn off with random particles
        var index = Random.Range(0, _particles.Length);
        // count is drawn from index up to Length inclusive, so the loop plays a random run of
        // particle systems, possibly none; with 4 systems, index 1 and count 3 play systems 1 and
        // 2.
        var count = Random.Range(index, _particles.Length + 1);

        for (var i = index; i < count; i++)
            _particles[i].Play();

        _image.sprite = SpriteOff;
        _image.color = ColorOff;
        TimeOff = Random.Range(MinimumTimeOff, MaximumTimeOff);

        IsOn = false;
    }

    private void TurnOn()
    {
        _image.sprite = SpriteOn;
        _image.color = ColorOn;
        TimeOn = Random.Range(MinimumTimeOn, MaximumTimeOn);

        IsOn = true;
    }

    private void BreakNeon()
    {
        // Particles effect
        foreach (var p in _particles)
            p.Play();

        TurnOff();
        _inRecover = true;
    }
    #endregion
}
