namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.Native.PInvoke;

    /// <summary>
    /// Signature for reporting progress on an id. The callback receives a bool.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    /// <summary>
    /// The apiClient and apiClientPtr arguments are raw native pointers, so callers must pass a
    /// live client handle.
    /// </summary>
    internal interface IClientImpl
    {
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        /// <summary>
        /// Sets the gravity for popups that appear on the screen.
        /// </summary>
        /// <remarks>This only applies to certain popups such as
        /// the popup that appears when an achievement is unlocked.</remarks>
        /// <param name="apiClient">The native API Client.</param>
        /// <param name="gravity">The desired screen gravity.</param>
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        GooglePlayGames.TokenClient CreateTokenClient(bool reset);
    }
}
