using Framework.Mvvm;

namespace Tests
{
    /// <summary>
    /// A view model for binding tests: observables that a host's scene would bind to.
    /// </summary>
    public class Source : ObservableBehaviour
    {
        public Observable<string> Text;
        public Observable<int> Number;

        public Source()
        {
            AddObservable(nameof(Text), ref Text);
            AddObservable(nameof(Number), ref Number);
        }
    }
}
