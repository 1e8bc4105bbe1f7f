/*
 * Base for services that own one model, created together with the service.
 */
namespace Framework.Mvvm
{
    public class ModelService<TModel> where TModel : new()
    {
        public TModel Model { get; } = new TModel();
    }
}
