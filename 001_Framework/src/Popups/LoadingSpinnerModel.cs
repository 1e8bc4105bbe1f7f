/*
 * Observable flag that LoadingSpinnerService sets while tracked remote calls are pending.
 */
using Framework.Common.Mvvm;

namespace Framework.Popups
{
    public class LoadingSpinnerModel : ObservableModel
    {
        public bool IsLoading;
    }
}
