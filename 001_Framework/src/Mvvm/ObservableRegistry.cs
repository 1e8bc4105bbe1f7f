using System;
using System.Collections.Generic;

namespace Framework.Mvvm
{
    /// <summary>
    /// Weak references to every observable, so a changed object can notify all that hold it.
    /// </summary>
    public static class ObservableRegistry
    {
        private static readonly List<WeakReference<Observable>> _observables = new();
        private static int _pruneAt = 1024;


        internal static void Add(Observable observable)
        {
            if (_observables.Count >= _pruneAt)
            {
                Prune();
                _pruneAt = Math.Max(1024, _observables.Count * 2);
            }
            _observables.Add(new WeakReference<Observable>(observable));
        }


        public static void RaiseChange<T>(T value)
        {
            if (value == null)
                return;
            Prune();
            // A copy, as listeners may create observables while notified.
            foreach (var reference in _observables.ToArray())
                if (reference.TryGetTarget(out var observable) && ReferenceEquals(observable.GetValueObject(), value))
                    observable.RaiseChange();
        }


        private static void Prune()
        {
            _observables.RemoveAll(r => !r.TryGetTarget(out _));
        }
    }
}
