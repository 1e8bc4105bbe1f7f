/*
 * In-place edits notify only after Value is set again or ObservableRegistry.RaiseChange(list) is
 * called.
 */
using System.Collections.Generic;

namespace Framework.Mvvm
{
    public class ObservableList<T> : Observable<List<T>>
    {
    }
}
