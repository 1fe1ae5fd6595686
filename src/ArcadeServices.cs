using System;
using Bloodstone.Core;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Main Google Play services manager class.
/// Responsible for aunthorizing user inside,
/// showing achievemnets and leaderboard views.
/// </summary>
public class ArcadeServices : Singleton<ArcadeServices>
{
	// Initalize play client.
	public void Start()
	{
		// Configure play games client settings.
		var config = new PlayGamesClientConfiguration.Builder()
			.Build();

        // Complete Google Play Activation.
		PlayGamesPlatform.InitializeInstance(config);
		// The configured instance must exist before Activate makes Play Games the active Social
		// platform that TryLogin uses.
		PlayGamesPlatform.Activate();

		// Try login as we have activated platform.
		this.TryLogin();
	}

    #region Public API

	/// <summary>
	/// Sign out from google services.
	/// </summary>
	public void SignOutFromGoogleServices()
	{
		PlayGamesPlatform.Instance.SignOut();
	}

    /// <summary>
    /// Displays leaderboard of player's account.
    /// Tries login again if not authenticated or simply shows views.
    /// </summary>
    public void ShowLeaderboard()
    {
        // The view only opens after a successful sign-in; on failure the request is dropped
        // without notice.
        this.TryLogin(() => Social.Active.ShowLeaderboardUI());
    }

    /// <summary>
    /// Displays achievements view.
    /// Tries login again if not authenticated or simply shows views.
    /// </summary>
    public void ShowAchievements()
    {
        // Same rule as the leaderboard: nothing is shown unless authentication succeeds.
        this.TryLogin(() => Social.Active.ShowAchievementsUI());
    }

    #endregion
    #region Internal Helpers

	/// <summary>
	/// Tries login into account.
    /// Can implement an action if login status is true.
	/// </summary>
	private void TryLogin(Action callback = null)
    {
        // Authenticate user from Social platform user service.
        Social.Active.localUser.Authenticate((success) =>
        {
            // In case we are successfully logged in
            // invoke an optional method.
            if (success && callback != null)
                callback();
        });
    }

    #endregion
}
