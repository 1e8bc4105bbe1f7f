using System;
using UnityEngine;

namespace Framework.Mvvm
{
    /// <summary>
    /// A binding to the ObservableAction named _name of _behaviour.
    /// </summary>
    [Serializable]
    public class ActionObserver
    {
        [SerializeField] private ObservableBehaviour _behaviour;
        [SerializeField] private string _name;


        /// <summary>
        /// Calls the bound action; nothing happens when unbound or unset.
        /// </summary>
        public void Invoke()
        {
            if (_behaviour != null && !string.IsNullOrEmpty(_name) && _behaviour.Observables.TryGetValue(_name, out var observable))
                (observable as ObservableAction)?.Value?.Invoke();
        }
    }
}
