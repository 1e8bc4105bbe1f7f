/*
 * Holds a view's model; every assignment to Model, even of the same value or null, calls the
 * subclass's OnModelChange, while M only reads it.
 */
namespace Framework.Mvvm
{
    public abstract class ViewModel<T> : ObservableBehaviour
    {
        private T _model;

        public T Model
        {
            get => _model;
            set
            {
                _model = value;
                OnModelChange();
            }
        }

        public T M => _model;


        protected abstract void OnModelChange();
    }
}
