using System;

using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Nearby;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.OurUtils;
using Com.Google.Android.Gms.Common.Api;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
  internal interface IClientImpl
  {
#if !(UNITY_WP8 || UNITY_WP8_1 || UNITY_WINRT)

    PlatformConfiguration CreatePlatformConfiguration();

    TokenClient CreateTokenClient(string playerId, bool reset);
#endif
  }

#if !(UNITY_WP8 || UNITY_WP8_1 || UNITY_WINRT)

  internal interface TokenClient
  {
    /// <summary>Gets the email address associated with the currently signed-in account.</summary>
    /// <returns>The email.</returns>
    string GetEmail();

    /// <summary>Gets the email address associated with the currently signed-in account.</summary>
    /// <returns>The email via asychronous callback.</returns>
    void GetEmail(System.Action<CommonStatusCodes, string> callback);

    /// <summary>
    /// Gets an OAuth 2.0 access token for the currently signed in account.
    /// </summary>
    /// <returns>The OAuth 2.0 access token.</returns>
    string GetAccessToken();

    /// <summary>
    /// Gets the id token for the given server client id.
    /// </summary>
    /// <param name="idTokenCallback"></param>
    void GetIdToken(string serverClientId, System.Action<string> idTokenCallback);

    void SetRationale(string rationale);
  }
#endif
}
