/*
 * The non-generic base lets bindings handle any observable by its runtime value type. Each new
 * observable registers itself with ObservableRegistry, which can later notify it when its value
 * object changes. Observable<T> stores the value and raises OnChange through the base.
 */
using System;
using System.Collections.Generic;

namespace Framework.Mvvm
{
    public abstract class Observable
    {
        public event Action OnChange;


        protected Observable()
        {
            // Every subclass constructor reaches this, so each instance is tracked weakly by the
            // registry.
            ObservableRegistry.Add(this);
        }


        public abstract Type GetValueType();
        public abstract object GetValueObject();


        public void RaiseChange()
        {
            OnChange?.Invoke();
        }
    }


    public class Observable<T> : Observable
    {
        private T _value;

        /// <summary>
        /// Values and strings notify only when they change; other references notify on every set,
        /// since the object may have changed inside.
        /// </summary>
        public T Value
        {
            get => _value;
            set
            {
                var same = (typeof(T).IsValueType || typeof(T) == typeof(string)) && EqualityComparer<T>.Default.Equals(_value, value);
                _value = value;
                if (!same)
                    RaiseChange();
            }
        }


        public override Type GetValueType()
        {
            return typeof(T);
        }


        public override object GetValueObject()
        {
            return _value;
        }


        public static implicit operator T(Observable<T> observable)
        {
            // A null observable converts to default(T) instead of throwing.
            return observable == null ? default : observable._value;
        }
    }
}
