using System;

namespace Framework.Common
{
    public static class Timestamp
    {
        /// <summary>
        /// Unix time in whole seconds.
        /// </summary>
        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
