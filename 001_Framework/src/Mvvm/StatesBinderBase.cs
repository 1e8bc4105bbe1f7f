using System;
using UnityEngine;

namespace Framework.Mvvm
{
    /// <summary>
    /// Bound to a state observable; its value names the state.
    /// </summary>
    public abstract class StatesBinderBase : ObservableBehaviour
    {
        [Serializable]
        public class PropertiesBase
        {
            public string State;
        }

        [SerializeField] protected Observer _stateObserver;
    }
}
