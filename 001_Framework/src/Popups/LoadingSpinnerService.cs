/*
 * Tracks pending remote calls and keeps the model's IsLoading flag in step with them, raising a
 * change only when the flag flips. Add checks at once. If calls are still pending and the service
 * was not already loading, it starts polling Evaluate on the ticker.
 */
using System.Collections.Generic;
using Framework.Common;
using Framework.Mvvm;
using Framework.Ticker;

namespace Framework.Popups
{
    public class LoadingSpinnerService : ModelService<LoadingSpinnerModel>
    {
        private List<RemoteCall> _calls = new();

        public void Add(RemoteCall call)
        {
            var wasLoading = Model.IsLoading;
            _calls.Add(call);
            // The ticker keeps evaluating while loading; Evaluate returns true (and leaves it) once all are done.
            if (!Evaluate() && !wasLoading)
            {
                TickerController.AddFunctionCoroutine(Evaluate);
            }
        }

        private bool Evaluate()
        {
            _calls.RemoveAll(c => c.IsDone);
            // A call that is already done when added is removed here at once and never starts
            // polling.
            var isLoading = _calls.Count > 0;
            if (Model.IsLoading != isLoading)
            {
                Model.IsLoading = isLoading;
                Model.RaiseChange();
            }
            return !isLoading;
        }
    }
}
