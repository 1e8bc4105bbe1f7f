/*
 * Server endpoint names and request builders: GetRequestBase puts one key and value in a new
 * dictionary, and the load-game-data request sets "event" to "loadGameData".
 */
using System.Collections.Generic;

namespace Game.Server
{
    public static class EndPoints
    {
        public const string LoadGameData = "loadGameData";
        public const string Model = "model";
        public const string RegisterEndPoint = "register";
        public const string LoginEndPoint = "login";

        public static Dictionary<string, object> GetRequestBase(string key, object value)
        {
            return new Dictionary<string, object> { { key, value } };
        }

        public static Dictionary<string, object> GetLoadGameDataRequest()
        {
            return GetRequestBase("event", LoadGameData);
        }
    }
}
