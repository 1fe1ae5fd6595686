/*
 * Runs the main menu. It caches the exit and shop panels under Canvas_Overlay, starts Google
 * sign-in through Social.localUser, and forwards button actions to ArcadeServices, to scene
 * loading or to the panels. Pressing Escape opens the exit panel, and exiting signs out before
 * quitting.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;

using Bloodstone.Core;
using UnityEngine.SocialPlatforms;

namespace Scripts.UserInterface
{
    public class MainMenuController : MonoBehaviour
    {
        private ArcadeServices _services;
        private GameObject _exitPanel;
        private GameObject _shopPanel;
        private ShopController _shop;

        public void Awake()
        {
            Application.targetFrameRate = 60;
            // Time.timeScale is global and survives scene loads; UIManager sets it to 0 while
            // paused or at game over and can load scene 0 without restoring it, so the menu resets
            // it here and again in OnEnable.
            Time.timeScale = 1f;

            _services = ArcadeServices.Instance;

            // Transform.Find returns null for a missing child, so a renamed panel fails here with
            // a NullReferenceException at scene start.
            _exitPanel = transform.Find("Canvas_Overlay").Find("ExitPanel").gameObject;
            _shopPanel = transform.Find("Canvas_Overlay").Find("ShopPanel").gameObject;
        }

        private void Start()
        {
            ForceGoogleServiceConnect();
        }

        private void OnEnable()
        {
            Time.timeScale = 1f;
        }

        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ShowExitPanel();
            }
        }

        public void StartGame()
        {
            SceneManager.LoadScene(1);
        }

        public void ShowAchievements()
        {
            _services.ShowAchievements();
        }

        public void ShowHighscores()
        {
            _services.ShowLeaderboard();
        }

        public void ShowExitPanel(bool show=true)
        {
            _exitPanel.SetActive(show);
        }

        public void ShowShop()
        {
            _shopPanel.SetActive(true);
            AchievementManager.ReportShopVisit();
        }

        public void ExitApplication()
        {
            _services.SignOutFromGoogleServices();
            Application.Quit();
        }

        public void ForceGoogleServiceConnect()
        {
            //Local user authentication. First "prove" to the Play services client and subsequently, the game services back-end your identity.
            
            Social.localUser.Authenticate((bool result) => {
                if (result)
                {
                    //Authentication succeeded
                }
                else
                {
                    //Authentication failed
                }
            });
        }
    }
}
