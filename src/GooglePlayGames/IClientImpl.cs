/*
 * Internal contract for platform-specific client work: building platform configuration, fetching
 * player stats through a native client pointer with a status callback, creating token clients and
 * placing popups. A progress-report delegate with a bool completion callback sits beside it.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

#pragma warning disable 1591

    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);

        TokenClient CreateTokenClient(bool reset);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }

    internal delegate void ReportProgress(string id, double progress,
            System.Action<bool> callback);

#pragma warning restore 1591
}
