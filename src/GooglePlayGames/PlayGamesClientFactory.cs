namespace GooglePlayGames
{
    using GooglePlayGames.Android;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native;
    using GooglePlayGames.OurUtils;
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// Factory for our platform-specific implementations.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        /// <summary>
        /// Gets the platform-specific Play Games client.
        /// </summary>
        /// <returns>The platform-specific Play Games client.</returns>
        /// <param name="config">Client configuration.</param>
        internal static IPlayGamesClient GetPlatformPlayGamesClient(
            PlayGamesClientConfiguration config)
        {
            // The editor cannot reach Play services, so it always gets a DummyClient; every other
            // build gets a NativeClient over AndroidClient, since Android is the only platform
            // handled here.
            if (UnityEngine.Application.isEditor)
            {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }

            Logger.d("Creating Android IPlayGamesClient Client");
            return new NativeClient(config, new AndroidClient());
        }
    }
}
