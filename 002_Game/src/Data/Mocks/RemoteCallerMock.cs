/*
 * The returned RemoteCall is marked done when the tick runs, which is what LoadingSpinnerService
 * polls for. The function returns true so that it runs once. The parameters are ignored.
 */
using System;
using Framework.Common;
using Framework.Data;
using Framework.Ticker;
using UnityEngine;

namespace Game.Data.Mocks
{
    /// <summary>
    /// Answers each call with the TextAsset Resources/Mocks/[endPoint], on the next tick.
    /// </summary>
    public class RemoteCallerMock : IRemoteCaller
    {
        public RemoteCall Call<T>(string endPoint, object parameters, Action<T> onResponse, Action onError = null, bool showErrors = true)
        {
            RemoteCall call = new RemoteCall();

            TickerController.AddFunctionCoroutine(() =>
            {
                TextAsset asset = Resources.Load<TextAsset>("Mocks/" + endPoint);
                T response = asset != null ? JSONParser.FromJsonString<T>(asset.text) : default;
                call.IsDone = true;

                // A missing asset, or a parse that yields null, calls onError. onResponse then
                // still runs with that null, so response handlers must accept it.
                if (response == null)
                {
                    if (showErrors)
                    {
                        Debug.LogWarning("No mock answer for " + endPoint);
                    }
                    onError?.Invoke();
                }
                onResponse?.Invoke(response);
                return true;
            });

            return call;
        }
    }
}
