/*
 * Toggle that flips and persists PlayerInput.AlternativeMode and animates a slider and its fill
 * alpha to match. A drag toggles at its start and sets _lock, so the pointer-up that ends the drag
 * is swallowed. A plain tap toggles on pointer-up, and each toggle stops the running animation
 * before starting a new one.
 */
using Scripts.Gameplay;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwitchBehaviour : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler
{
    // State of switch(false for left, true for right)
    public bool IsOn;

    private Slider _slider;
    private CanvasGroup _canvasGroup;
    private bool _lock;

    public void OnBeginDrag(PointerEventData eventData)
    {
        _lock = true;
        StopAllCoroutines();
        StartCoroutine(ProcessSwitch());
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // do not trigger this event on drag
        if (_lock)
        {
            _lock = false;
            return;
        }

        StopAllCoroutines();
        StartCoroutine(ProcessSwitch());
    }

    void Awake()
    {
        _slider = GetComponentInChildren<Slider>();
        _canvasGroup = _slider.fillRect.GetComponent<CanvasGroup>();

        IsOn = PlayerInput.AlternativeMode;
        _slider.value = PlayerInput.AlternativeMode ? 1 : 0;
    }

    private IEnumerator ProcessSwitch()
    {
        PlayerInput.AlternativeMode = !PlayerInput.AlternativeMode;
        IsOn = PlayerInput.AlternativeMode;

        if (IsOn)
        {
            // Uses unscaled time, so the 0.5 s slide still runs when Time.timeScale changes, such
            // as during the 6x speed-up. Switching on always starts from 0, and switching off
            // starts from the current value.
            for (float t = 0; t < 1f; t += Time.unscaledDeltaTime / 0.5f)
            {
                _slider.value = t;
                _canvasGroup.alpha = t;
                yield return null;
            }

            _slider.value = 1f;
        }
        else
        {
            for (float t = _slider.value; t > 0f; t -= Time.unscaledDeltaTime / 0.5f)
            {
                _slider.value = t;
                _canvasGroup.alpha = t;
                yield return null;
            }

            _slider.value = 0;
        }
    }
}
