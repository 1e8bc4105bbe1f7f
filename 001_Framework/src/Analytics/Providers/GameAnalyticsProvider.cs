// Stands in for the GameAnalytics SDK (an outside service, not rebuilt): Initialize only records it and logs.
using UnityEngine;

namespace Framework.Analytics.Providers
{
    public class GameAnalyticsProvider : IAnalyticsProvider
    {
        private string _gameKey;
        private string _userId;

        public bool IsInitialized { get; private set; }

        public GameAnalyticsProvider(string gameKey, string secretKey, string userId)
        {
            _gameKey = gameKey;
            _userId = userId;
        }

        public void Initialize()
        {
            IsInitialized = true;
            Debug.Log($"[Analytics] GameAnalytics initialised (game key {_gameKey}, user {_userId})");
        }
    }
}
