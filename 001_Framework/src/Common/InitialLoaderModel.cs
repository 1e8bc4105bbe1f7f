/*
 * Observable startup progress: the current step, and whether loading failed or finished.
 */
using Framework.Common.Mvvm;

namespace Framework.Common
{
    public class InitialLoaderModel : ObservableModel
    {
        public int StepId;
        public bool IsError;
        public bool IsDone;
    }
}
