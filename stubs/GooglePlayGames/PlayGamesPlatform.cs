// Stand-in for the Google Play Games plugin (GooglePlayGames; not served by any registry): signs
// in the local user named in UnityEngine.SocialPlatforms.Local's settings, reports through that
// local platform, and keeps saved games as files on this machine (see SavedGameClient).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform _instance;
        readonly PlayGamesClientConfiguration _configuration;
        readonly SavedGameClient _savedGame = new SavedGameClient();

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Setting this changes nothing in this stub; in the plugin it turns on the plugin's debug
        /// logging.
        /// </summary>
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return _instance ?? (_instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build())); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ISavedGameClient SavedGame
        {
            get
            {
                if (!_configuration.EnableSavedGames)
                {
                    throw new InvalidOperationException("Saved games are not enabled in the PlayGamesClientConfiguration");
                }
                _savedGame.Authenticated = IsAuthenticated();
                return _savedGame;
            }
        }

        /// <summary>
        /// silent is ignored here and sign-in always goes through the local user, whereas the
        /// plugin with silent set tries to sign in without showing any UI.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            localUser.Authenticate(callback);
        }

        public bool IsAuthenticated()
        {
            return localUser.authenticated;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }

    public class PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            bool _enableSavedGames;

            public Builder EnableSavedGames()
            {
                _enableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { EnableSavedGames = _enableSavedGames };
            }
        }
    }
}
