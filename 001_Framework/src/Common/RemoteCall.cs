/*
 * Handle returned by a remote call; RemoteCaller sets IsDone when the request finishes, even on
 * failure.
 */
namespace Framework.Common
{
    public class RemoteCall
    {
        public bool IsDone { get; set; }
    }
}
