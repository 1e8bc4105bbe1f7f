/*
 * A single analytics backend that the analytics service starts through Initialize.
 */
namespace Framework.Analytics
{
    public interface IAnalyticsProvider
    {
        void Initialize();
    }
}
