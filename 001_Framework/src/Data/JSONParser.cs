using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Framework.Data
{
    public static class JSONParser
    {
        /// <summary>
        /// Gives default(T) for empty or invalid JSON, logging the error when asked.
        /// </summary>
        public static T FromJsonString<T>(string json, bool logErrors = true)
        {
            if (string.IsNullOrEmpty(json))
                return default;
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                if (logErrors)
                    Debug.LogError($"[JSONParser] {typeof(T).Name}: {e.Message}");
                return default;
            }
        }
    }
}
