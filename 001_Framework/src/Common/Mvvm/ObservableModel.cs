using System;

namespace Framework.Common.Mvvm
{
    public class ObservableModel
    {
        public event Action OnChange;

        private string _changedName;


        public void RaiseChange()
        {
            RaiseChange(null);
        }


        /// <summary>
        /// The name can be read with GetChangedName by the listeners while they are notified.
        /// </summary>
        public void RaiseChange(string name)
        {
            _changedName = name;
            OnChange?.Invoke();
            _changedName = null;
        }


        public string GetChangedName()
        {
            return _changedName;
        }
    }
}
