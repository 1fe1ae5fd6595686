/*
 * Runs a first-launch tutorial as a sequence of tab panels on one canvas, shown in order by
 * ShowNextTab with a fade and a per-step function from functionList. Start reads the PlayerPrefs
 * flag TutorialVisited to decide whether to show it, and closing sets the flag. The static Active,
 * Try and TryLevel fields and the static _instance let other code read the tutorial state and call
 * EndOfTry after a practice attempt started by TryIt. While a fade runs, _block makes ShowNextTab
 * and CloseTutorial return without effect.
 */
using System.Collections;
using System.Collections.Generic;
using Scripts.Gameplay;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class TutorialManager : MonoBehaviour
{
    private static TutorialManager _instance;
    public static bool Active = true;
    public static bool Try;
    public static int TryLevel;

    public int current;
    public GameObject[] Tabs;

    public delegate void ShowFunction();

    /// <summary>
    /// Entry i runs when ShowNextTab shows Tabs[i]; Awake fills the entries in that order.
    /// </summary>
    private readonly ShowFunction[] functionList = new ShowFunction[8];
    private Text _firstTabText;
    private Canvas _canvas;
    private int _sortingOrder;
    private bool _block = false;

    ParticleSystem _particle;

    private void Awake()
    {
        _instance = this;
        _canvas = GetComponent<Canvas>();
        _sortingOrder = _canvas.sortingOrder;
        // Tabs must hold at least nine panels: Tabs[0] supplies the welcome text, Tabs[3] the
        // particle system and Tabs[8] the end-of-try screen.
        _firstTabText = Tabs[0].transform.Find("Text").GetComponent<Text>();

        functionList[0] += ShowFirstTab;
        functionList[1] += ShowThirdTab;
        functionList[2] += ShowFourthTab;
        functionList[3] += ShowFifthTab;
        functionList[4] += ShowSixthTab;
        functionList[5] += ShowSeventhTab;
        functionList[6] += ShowEighthTab;
        functionList[7] += ShowNinthTab;

        _particle = Tabs[3].GetComponentInChildren<ParticleSystem>();
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("TutorialVisited", 0) == 0)
        {
            ShowTutorial();
        }
        else
        {
            CloseTutorial();
        }
    }

    private void OnDisable()
    {
        foreach (GameObject tab in Tabs)
            tab.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public static void EndOfTry()
    {
        PlayerInput.BlockInput = true;
        // The object is activated before StartCoroutine because Unity cannot start a coroutine on
        // an inactive GameObject. OnDisable has already hidden every tab, so only Tabs[8] fades
        // in.
        _instance.gameObject.SetActive(true);
        Try = false;
        TryLevel = 1;

        _instance.ShowNinthTab();
        _instance.StartCoroutine(_instance.Fade(_instance.Tabs[8]));
    }

    public void ShowTutorial()
    {
        Active = true;

        // From any level other than 0, the flag is cleared and scene 1 is reloaded, so the
        // reloaded scene's Start sees the flag at 0 and shows the tutorial from its first tab.
        if(GameManager.sLevel != 0)
        {
            PlayerPrefs.SetInt("TutorialVisited", 0);
            SceneManager.LoadScene(1);
        }

        current = 0;
        _canvas.sortingOrder = _sortingOrder;
        gameObject.SetActive(true);
        Try = false;
        TryLevel = 1;
        ShowNextTab();
    }

    public void CloseTutorial()
    {
        if (_block)
            return;

        PlayerPrefs.SetInt("TutorialVisited", 1);
        Active = false;
        gameObject.SetActive(false);
        Try = false;
        PlayerInput.BlockInput = false;

        MainAudioManager.Instance.PlayBackgroundAudioClip();
    }

    public void ShowNextTab()
    {
        if (_block)
            return;

        if (current > 0)
            StartCoroutine(Fade(Tabs[current], Tabs[current-1]));
        else
            StartCoroutine(Fade(Tabs[current]));

        if (current < functionList.Length)
            functionList[current]();

        current++;
    }

    public void TryIt()
    {
        Active = false;
        gameObject.SetActive(false);
        PlayerInput.BlockInput = false;
        Try = true;
        TryLevel = 1;

        Tabs[7].SetActive(false);
    }

    private void ShowFirstTab()
    {
        MainAudioManager.Instance.PlayGameOverAudioClip();

        PlayerInput.BlockInput = true;
        _firstTabText.text = $"Welcome\n{(Social.localUser.authenticated ? Social.localUser.userName : "Player")}";
    }

    private void ShowNinthTab()
    {
        _canvas.sortingOrder = 16;
    }

    private void ShowEighthTab()
    {

    }

    private void ShowSeventhTab()
    {
        _canvas.sortingOrder--;
    }

    private void ShowSixthTab()
    {
        _canvas.sortingOrder -= 2;

        if (!_particle.isStopped)
        {
            _particle.Stop();
            _particle.GetComponent<Renderer>().enabled = false;
        }
    }

    private void ShowFifthTab()
    {
        // Example: with an original sorting order of 10, index 3 lowers it to 9, index 4 to 7 and
        // index 5 to 6; ShowTutorial restores 10 and ShowNinthTab sets 16.
        _canvas.sortingOrder--;

        if (!_particle.isPlaying)
        {
            _particle.Play();
            _particle.GetComponent<Renderer>().enabled = true;
            Debug.Log("Playing?" + _particle.isPlaying);
            Debug.Log("Emitting?" + _particle.isEmitting);
            Debug.Log("Stopped?" + _particle.isStopped);
            Debug.Log("Paused?" + _particle.isPaused);
            _particle.Play();
        }


    }

    private void ShowFourthTab()
    {

    }

    private void ShowThirdTab()
    {

    }

    private IEnumerator Fade(GameObject next, GameObject prev = null)
    {
        _block = true;

        float duration = 0.5f;

        if (prev != null)
        {
            prev.SetActive(true);
            CanvasGroup cp = prev.GetComponent<CanvasGroup>();
            // The fade-out step is deltaTime / 0.25, so the previous tab fades out in a quarter
            // second and the next fades in over half a second. Both fades use scaled time, so they
            // advance only while Time.timeScale is above 0.
            for (var t = 0f; t < 1f; t += Time.deltaTime / duration/0.5f)
            {
                cp.alpha = 1f - t;
                yield return null;
            }
            prev.SetActive(false);
        }

        CanvasGroup cn = next.GetComponent<CanvasGroup>();
        next.SetActive(true);

        for (var t = 0f; t < 1f; t += Time.deltaTime / duration)
        {
            cn.alpha = t;
            yield return null;
        }
        cn.alpha = 1f;

        _block = false;
    }
}
