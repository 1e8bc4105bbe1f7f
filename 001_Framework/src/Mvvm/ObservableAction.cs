/*
 * Observables whose value is a callback; ActionObserver invokes the parameterless one.
 */
using System;

namespace Framework.Mvvm
{
    public class ObservableAction : Observable<Action>
    {
    }


    public class ObservableAction<T> : Observable<Action<T>>
    {
    }
}
