using System.Runtime.CompilerServices;

namespace Framework.Mvvm
{
    /// <summary>
    /// A behaviour whose observables are found by name, by Observers and hosts.
    /// </summary>
    public class ObservableBehaviour : ObservableBehaviourBase
    {
        public T AddObservable<T>(string name, out T observable) where T : Observable, new()
        {
            observable = null;
            return AddObservable(name, ref observable);
        }


        public Observable<T> AddObservable<T>(string name, out Observable<T> observable, T value)
        {
            observable = null;
            return AddObservable(name, ref observable, value);
        }


        /// <summary>
        /// The name is the field's, as written in the call: `out _name` gives "_name".
        /// </summary>
        public T AddObservable<T>(out T observable, [CallerArgumentExpression(nameof(observable))] string name = null) where T : Observable, new()
        {
            return AddObservable(name, out observable);
        }


        public Observable<T> AddObservable<T>(out Observable<T> observable, T value, [CallerArgumentExpression(nameof(observable))] string name = null)
        {
            return AddObservable(name, out observable, value);
        }
    }
}
