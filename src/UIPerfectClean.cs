/*
 * Shows a panel for Uptime seconds of scaled time after each Show call, then hides it in Update; a
 * pointer released after pressing this object hides it at once and marks the event used.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIPerfectClean : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public float Uptime = 1.0f;
    private float timer;
    public bool Showed { get; internal set; }

    private GameObject _panel;

    // Use this for initialization
    private void Awake()
    {
        Showed = false;
        _panel = transform.Find("Panel").gameObject;
        _panel.SetActive(Showed);
    }

    // Update is called once per frame
    private void Update()
    {
        if (Showed)
        {
            // Counts scaled time, from zero at each Show.
            timer += Time.deltaTime;

            // With Uptime at 1.0 and 60 frames per second, the panel hides on about the 61st
            // frame, since the test is strictly greater than.
            if (timer > Uptime)
            {
                timer = 0;
                Hide();
            }
        }
    }

    public void Show()
    {
        Showed = true;
        timer = 0;
        _panel.SetActive(Showed);
    }

    public void Hide()
    {
        Showed = false;
        _panel.SetActive(Showed);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        eventData.Use();
        Hide();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }
}
