// Stands in for Unity Analytics (an outside service, not rebuilt): Initialize only records it and logs.
using UnityEngine;

namespace Framework.Analytics.Providers
{
    public class UnityAnalyticsProvider : IAnalyticsProvider
    {
        public bool IsInitialized { get; private set; }

        public void Initialize()
        {
            IsInitialized = true;
            Debug.Log("[Analytics] Unity Analytics initialised");
        }
    }
}
