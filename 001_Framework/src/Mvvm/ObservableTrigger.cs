using System;

namespace Framework.Mvvm
{
    /// <summary>
    /// Holds no value: each Invoke notifies the listeners.
    /// </summary>
    public class ObservableTrigger : Observable
    {
        public void Invoke()
        {
            RaiseChange();
        }


        public override Type GetValueType()
        {
            return typeof(ObservableTrigger);
        }


        public override object GetValueObject()
        {
            return null;
        }
    }
}
