/*
 * State of one timer run by TickerController; only code in its own assembly can construct it, and
 * callbackOnUpdate starts false.
 */
using System;
using Framework.Extensions;

namespace Framework.Ticker
{
    public class TickerTimeout: IDisposable
    {
        public float    delayInSeconds;
        public float    elapsed;
        public Action   callback;
        public bool     repeat;
        public bool     callbackOnUpdate;

    
        internal TickerTimeout(float delayInSeconds, Action callback, bool repeat)
        {
            this.delayInSeconds = delayInSeconds;
            this.callback       = callback;
            this.repeat         = repeat;
            elapsed             = 0f;
        }


        public void Dispose()
        {
            // Clearing the callback makes TickerController drop this timeout, and clearing repeat
            // also removes it right after a callback that disposes it.
            callback            = null;
            repeat              = false;
            delayInSeconds      = 0f;
            elapsed             = 0f;
        }
    }
}
