/*
 * Per-frame callback; MultiplayerServerService registers itself through
 * TickerController.AddUpdateable.
 */
namespace Framework.Ticker
{
    public interface IUpdate
    {
        void Update();
    }
}
