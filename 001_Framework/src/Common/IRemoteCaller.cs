using System;

namespace Framework.Common
{
    public interface IRemoteCaller
    {
        /// <summary>
        /// On failure onResponse gets null (default).
        /// </summary>
        RemoteCall Call<T>(string endPoint, object parameters, Action<T> onResponse, Action onError = null, bool showErrors = true);
    }
}
