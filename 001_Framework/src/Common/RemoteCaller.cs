/*
 * Posts the parameters as JSON to the settings' ServerUrl plus the endpoint, and returns a
 * RemoteCall at once. When the request completes, it counts as a success only if the transfer
 * succeeded and the body parsed to a non-null T. On failure it logs when asked, calls onError, and
 * still calls onResponse with default.
 */
using System;
using Framework.Data;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace Framework.Common
{
    public class RemoteCaller : IRemoteCaller
    {
        public RemoteCall Call<T>(string endPoint, object parameters, Action<T> onResponse, Action onError = null, bool showErrors = true)
        {
            var call = new RemoteCall();
            var request = UnityWebRequest.Post(Locator.Get<Settings>().ServerUrl + endPoint, JsonConvert.SerializeObject(parameters), "application/json");
            request.SendWebRequest().completed += _ =>
            {
                T response = default;
                var success = request.result == UnityWebRequest.Result.Success;
                if (success)
                {
                    response = JSONParser.FromJsonString<T>(request.downloadHandler.text, showErrors);
                    success = response != null;
                }

                // Set before the callbacks, so they already see the call as done.
                call.IsDone = true;
                if (!success)
                {
                    if (showErrors)
                    {
                        Debug.LogWarning($"[RemoteCaller] '{endPoint}' failed: {request.error ?? request.downloadHandler.text}");
                    }
                    onError?.Invoke();
                }
                request.Dispose();
                onResponse?.Invoke(response);
            };
            return call;
        }
    }
}
