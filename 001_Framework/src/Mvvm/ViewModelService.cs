/*
 * Start finds the service through Locator and takes its model when the service is a ModelService
 * of that model type. It then calls OnServiceInitialized, and then OnModelChange if a model was
 * found, so observables get real values. The Model setter moves the OnChange subscription to the
 * new model, and OnDestroy drops it. The Set helpers create a named observable on first use and
 * update it on later calls.
 */
using System;
using System.Collections.Generic;
using Framework.Common;
using Framework.Common.Mvvm;

namespace Framework.Mvvm
{
    /// <summary>
    /// Publishes a service's model as named observables. SetObservables runs at construction
    /// (with no model yet) and on every change of the model once started.
    /// </summary>
    public abstract class ViewModelService<TModel, TService> : ObservableBehaviour where TModel : ObservableModel, new()
    {
        private TModel _model;

        public TModel Model
        {
            get => _model;
            set
            {
                if (_model != null)
                    _model.OnChange -= OnModelChange;
                _model = value;
                if (_model != null)
                    _model.OnChange += OnModelChange;
            }
        }

        public TModel M => _model;
        public TService S { get; private set; }


        /// <summary>
        /// SetObservables is virtual and called from the base constructor, so an override runs
        /// before the subclass's constructor body, with Model and S still null.
        /// </summary>
        protected ViewModelService()
        {
            SetObservables();
        }


        protected virtual void Start()
        {
            S = Locator.Get<TService>();
            LocateServiceModel();
            OnServiceInitialized();
            if (Model != null)
                OnModelChange();
        }


        protected virtual void LocateServiceModel()
        {
            // If the service is not a ModelService<TModel>, Model becomes null, which also
            // unsubscribes any model held before.
            Model = (S as ModelService<TModel>)?.Model;
        }


        protected virtual void OnServiceInitialized()
        {
        }


        protected virtual void SetObservables()
        {
        }


        protected virtual void OnModelChange()
        {
            SetObservables();
        }


        protected Observable<T> Set<T>(string name, T value)
        {
            return Put<Observable<T>, T>(name, value);
        }


        /// <summary>
        /// A null nullable publishes default(T) into the same Observable&lt;T&gt; as the plain
        /// overload; for example, a null int? becomes 0.
        /// </summary>
        protected Observable<T> Set<T>(string name, T? value) where T : struct
        {
            return Set(name, value.GetValueOrDefault());
        }


        protected ObservableList<T> SetList<T>(string name, IEnumerable<T> items)
        {
            // The items are copied, so later changes to the source are not seen; null stays null.
            return Put<ObservableList<T>, List<T>>(name, items == null ? null : new List<T>(items));
        }


        protected ObservableTrigger SetTrigger(string name, bool fire)
        {
            // Reuses the observable already under this name, which must be an ObservableTrigger or
            // the cast throws. With fire set to false, this only makes sure the trigger exists.
            var trigger = Observables.TryGetValue(name, out var existing) ? (ObservableTrigger)existing : AddObservable(name, out ObservableTrigger _);
            if (fire)
                trigger.Invoke();
            return trigger;
        }


        protected ObservableAction SetAction(string name, Action action)
        {
            return Put<ObservableAction, Action>(name, action);
        }


        protected ObservableAction<T> SetAction<T>(string name, Action<T> action)
        {
            return Put<ObservableAction<T>, Action<T>>(name, action);
        }


        protected T Get<T>(string name)
        {
            // Returns default(T) when the name is missing or holds an observable of another value
            // type.
            return Observables.TryGetValue(name, out var observable) && observable is Observable<T> o ? o.Value : default;
        }


        /// <summary>
        /// A new observable gets its value before it is published, so binders see it at once.
        /// </summary>
        private T Put<T, TValue>(string name, TValue value) where T : Observable<TValue>, new()
        {
            if (Observables.TryGetValue(name, out var existing))
            {
                ((T)existing).Value = value;
                return (T)existing;
            }
            var observable = new T { Value = value };
            Register(name, observable);
            return observable;
        }


        protected virtual void OnDestroy()
        {
            if (_model != null)
                _model.OnChange -= OnModelChange;
        }
    }
}
