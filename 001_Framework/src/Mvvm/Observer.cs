/*
 * Each listener is stored with the value type it expects, or null for any, and Notify replays the
 * matching ones whenever the bound observable changes. Until the name resolves, AddListener
 * subscribes to the behaviour's OnObservableAdded, and Attach drops that subscription. Dispose
 * detaches both and clears the listeners, but keeps the binding for later lookups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.Mvvm
{
    /// <summary>
    /// A binding to the observable named _name of _behaviour. It is found when first needed; a
    /// listener added before the observable exists is attached when the behaviour creates it.
    /// </summary>
    [Serializable]
    public class Observer : IDisposable
    {
        [SerializeField] private ObservableBehaviour _behaviour;
        [SerializeField] private string _name;

        [NonSerialized] private Observable _observable;
        [NonSerialized] private ObservableBehaviour _watched;
        [NonSerialized] private List<KeyValuePair<Type, Action>> _listeners;

        public Observable Observable
        {
            get
            {
                // Attaching here does not call existing listeners; only OnObservableAdded and
                // later changes notify them.
                if (_observable == null && IsSet() && _behaviour.Observables.TryGetValue(_name, out var observable))
                    Attach(observable);
                return _observable;
            }
        }


        public bool IsSet()
        {
            return _behaviour != null && !string.IsNullOrEmpty(_name);
        }


        public Type GetValueType()
        {
            return Observable?.GetValueType();
        }


        public T GetValue<T>()
        {
            return Observable is Observable<T> observable ? observable.Value : default;
        }


        /// <summary>
        /// Called at once and on each change, only if T is the bound observable's value type.
        /// </summary>
        public void AddListener<T>(Action<T> listener)
        {
            // Matching is exact: an Action<object> listener on an Observable<string> is never
            // called.
            AddListener(typeof(T), () => listener(GetValue<T>()));
        }


        /// <summary>
        /// Called with the value whatever its type.
        /// </summary>
        internal void AddListener(Action<object> listener)
        {
            AddListener(null, () => listener(_observable.GetValueObject()));
        }


        private void AddListener(Type type, Action call)
        {
            (_listeners ??= new()).Add(new KeyValuePair<Type, Action>(type, call));
            // Reading Observable here also runs the lookup, so an already-created observable is
            // bound and only this new listener runs at once.
            if (Observable != null)
            {
                if (type == null || type == _observable.GetValueType())
                    call();
            }
            else if (IsSet() && _watched == null)
            {
                // The behaviour is watched once, however many listeners wait; if _behaviour or
                // _name is unset, nothing is watched.
                _watched = _behaviour;
                _watched.OnObservableAdded += OnObservableAdded;
            }
        }


        private void OnObservableAdded(string name, Observable observable)
        {
            // The _observable check ignores a second observable registered later under the same
            // name.
            if (name == _name && _observable == null)
            {
                Attach(observable);
                // Gives every waiting listener the initial value, since none was called when it
                // was added.
                Notify();
            }
        }


        private void Attach(Observable observable)
        {
            Unwatch();
            _observable = observable;
            _observable.OnChange += Notify;
        }


        private void Notify()
        {
            if (_listeners == null || _observable == null)
                return;
            var type = _observable.GetValueType();
            // Stops at the count taken before the loop, so listeners added during notification
            // wait for the next change; a Dispose that clears the list ends the loop early.
            var count = _listeners.Count;
            for (var i = 0; i < count && i < _listeners.Count; i++)
                if (_listeners[i].Key == null || _listeners[i].Key == type)
                    _listeners[i].Value();
        }


        private void Unwatch()
        {
            if (_watched != null)
                _watched.OnObservableAdded -= OnObservableAdded;
            _watched = null;
        }


        public void Dispose()
        {
            Unwatch();
            if (_observable != null)
                _observable.OnChange -= Notify;
            _observable = null;
            _listeners?.Clear();
        }
    }
}
