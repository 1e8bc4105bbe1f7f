/*
 * Contract for startup loading; Model exposes its progress, error and done state.
 */
namespace Framework.Common
{
    public interface IInitialLoaderService
    {
        InitialLoaderModel Model { get; }
        void Load();
    }
}
