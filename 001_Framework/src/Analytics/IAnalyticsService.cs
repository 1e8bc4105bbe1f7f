/*
 * Contract for chaining analytics providers together, then starting all of them.
 */
namespace Framework.Analytics
{
    public interface IAnalyticsService
    {
        IAnalyticsService AddProvider(IAnalyticsProvider provider);
        void Initialize();
    }
}
