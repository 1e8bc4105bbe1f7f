// Stands in for Unity Analytics (an outside service, not rebuilt): Initialize only logs.
using UnityEngine;

namespace Framework.Analytics.Providers
{
    public class UnityAnalyticsProvider : IAnalyticsProvider
    {
        public void Initialize()
        {
            Debug.Log("[Analytics] Unity Analytics initialised");
        }
    }
}
