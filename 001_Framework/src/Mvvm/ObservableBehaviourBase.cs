using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.Mvvm
{
    /// <summary>
    /// The observables by name and the `ref` forms of AddObservable; ObservableBehaviour adds the
    /// `out` forms (C# does not allow both in one class).
    /// </summary>
    public abstract class ObservableBehaviourBase : MonoBehaviour
    {
        private readonly Dictionary<string, Observable> _observables = new();

        public IReadOnlyDictionary<string, Observable> Observables => _observables;

        internal event Action<string, Observable> OnObservableAdded;


        public T AddObservable<T>(string name, ref T observable) where T : Observable, new()
        {
            observable = new T();
            Register(name, observable);
            return observable;
        }


        public Observable<T> AddObservable<T>(string name, ref Observable<T> observable, T value)
        {
            AddObservable(name, ref observable).Value = value;
            return observable;
        }


        protected void Register(string name, Observable observable)
        {
            _observables[name] = observable;
            OnObservableAdded?.Invoke(name, observable);
        }
    }
}
