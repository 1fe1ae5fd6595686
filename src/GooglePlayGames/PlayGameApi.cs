/*
 * Declares the internal contracts for a native Play Games client and the enums it shares with
 * callers. IClientImpl sets popup gravity, fetches player stats through a status-and-stats
 * callback, and creates a TokenClient and a platform configuration. TokenClient takes sign-in
 * settings through its Set and Add methods, then fetches tokens and reports an int result to its
 * callback.
 */
using GooglePlayGames.Native.PInvoke;
using System;
using UnityEngine;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		void SetGravityForPopups(IntPtr apiClient, GooglePlayGames.BasicApi.Gravity gravity);
		void GetPlayerStats(IntPtr apiClientPtr, Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
		TokenClient CreateTokenClient(bool reset);
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

	}

	internal delegate void ReportProgress(String id, double progress, Action<bool> callback);

	internal interface TokenClient
	{
		String GetEmail();
		String GetAuthCode();
		String GetIdToken();
		void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);
		void Signout();
		void SetRequestAuthCode(bool flag, bool forceRefresh);
		void SetRequestEmail(bool flag);
		void SetRequestIdToken(bool flag);
		void SetWebClientId(String webClientId);
		void SetAccountName(String accountName);
		void AddOauthScopes(String[] scopes);
		void SetHidePopups(bool flag);
		bool NeedsToRun();
		void FetchTokens(Action<int> callback);
	}
}

namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
        /// <summary>
        /// These values match the Android Gravity constants, where vertical and horizontal bits sit
        /// in separate fields, so one vertical and one horizontal member can be combined with a
        /// bitwise or.
        /// </summary>
        TOP = 0x30,
        BOTTOM = 0x50,

        LEFT = 0x03,
        RIGHT = 0x05,

        CENTER_HORIZONTAL = 0x01,
    }

    public enum DataSource
    {
        ReadCacheOrNetwork = 0x00,  //!< Prefer local copy if available, else fetch from network

        ReadNetworkOnly = 0x01,     //!< Disallow local copy, must be current data from the network.
    }
}
