/*
 * Collects analytics providers through chained AddProvider calls, then Initialize starts each in
 * the order added; providers added after Initialize are not started by it.
 */
using System.Collections.Generic;

namespace Framework.Analytics
{
    public class AnalyticsService : IAnalyticsService
    {
        private List<IAnalyticsProvider> _providers = new();

        public IAnalyticsService AddProvider(IAnalyticsProvider provider)
        {
            _providers.Add(provider);
            return this;
        }

        public void Initialize()
        {
            foreach (var provider in _providers)
            {
                provider.Initialize();
            }
        }
    }
}
