// Stands in for the GameAnalytics SDK (an outside service, not rebuilt): Initialize only logs.
using UnityEngine;

namespace Framework.Analytics.Providers
{
    public class GameAnalyticsProvider : IAnalyticsProvider
    {
        private string _gameKey;
        private string _userId;

        public GameAnalyticsProvider(string gameKey, string secretKey, string userId)
        {
            _gameKey = gameKey;
            _userId = userId;
        }

        public void Initialize()
        {
            Debug.Log($"[Analytics] GameAnalytics initialised (game key {_gameKey}, user {_userId})");
        }
    }
}
