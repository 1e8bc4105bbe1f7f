/*
 * Subclasses supply OnProperties. Start subscribes OnState to the inherited state observer only
 * when that observer exists and is set, so otherwise nothing is ever applied. OnDestroy disposes
 * the observer.
 */
using UnityEngine;

namespace Framework.Mvvm
{
    /// <summary>
    /// Each time the state arrives, the properties whose State is the value's text are applied.
    /// </summary>
    public abstract class StatesBinder<TProperties> : StatesBinderBase where TProperties : StatesBinderBase.PropertiesBase
    {
        [SerializeField] private TProperties[] _properties;


        protected virtual void Start()
        {
            if (_stateObserver != null && _stateObserver.IsSet())
                _stateObserver.AddListener(OnState);
        }


        private void OnState(object value)
        {
            // A null value gives no state and nothing is applied. Several entries with the same
            // State are all applied, in array order.
            var state = value?.ToString();
            if (state == null || _properties == null)
                return;
            foreach (var properties in _properties)
                if (properties != null && properties.State == state)
                    OnProperties(properties);
        }


        protected abstract void OnProperties(TProperties properties);


        protected virtual void OnDestroy()
        {
            _stateObserver?.Dispose();
        }
    }
}
