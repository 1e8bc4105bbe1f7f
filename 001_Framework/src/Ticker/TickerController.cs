/*
 * Static scheduler that advances its registered work each time Update is called. IUpdate objects
 * are updated, polled functions run until they return true, and timeouts accumulate Time.deltaTime
 * and fire their callbacks. Timeouts are removed once disposed or, when not repeating, after
 * firing.
 */
using System;
using System.Collections.Generic;
using Framework.Extensions;
using UnityEngine;

namespace Framework.Ticker
{
    public static class TickerController
    {
        private static List<IUpdate> _updateableList { get; } = new();
        private static List<Func<bool>> _functionsList { get; } = new();

        internal static List<TickerTimeout> _tickersList = new(7); 


        public static void AddUpdateable(IUpdate updateable)
        {
            _updateableList.Add(updateable);
        }


        public static void RemoveUpdateable(IUpdate updateable)
        {
            if (updateable != null)
                _updateableList.Remove(updateable);
        }
        
        
        public static void AddFunctionCoroutine(Func<bool> func)
        {
            _functionsList.Add(func);
        }


        public static void RemoveFunctionCoroutine(Func<bool> func)
        {
            _functionsList.Remove(func);
        }


        public static TickerTimeout AddTimeout(float delayInSeconds, Action callback, bool repeat = false)
        {
            var timeout = new TickerTimeout(delayInSeconds, callback, repeat);
            _tickersList.Add(timeout);
            return timeout;
        }

        
        public static void Update()
        {
            for (var i = 0; i < _updateableList.Count; i++)
                _updateableList[i].Update();
            
            // Functions are polled backward so that RemoveAt on one that returned true does not
            // skip the next one.
            for (var i = _functionsList.Count - 1; i >= 0; i--)
                if (_functionsList[i]())
                    _functionsList.RemoveAt(i);

            for (var i = 0; i < _tickersList.Count; i++)
            {
                // A disposed timeout has no callback and is dropped here on the next pass; i--
                // keeps the index on the entry that moved down.
                if (_tickersList[i].callback == null)
                {
                    _tickersList[i].Dispose();
                    _tickersList.RemoveAt(i);
                    i--;
                    continue;
                }
                
                _tickersList[i].elapsed += Time.deltaTime;
                // callbackOnUpdate makes the callback run on every pass, in addition to the call
                // made when the delay is reached.
                if (_tickersList[i].callbackOnUpdate)
                    _tickersList[i].callback.SafeCall();
                if (_tickersList[i].elapsed >= _tickersList[i].delayInSeconds)
                {
                    _tickersList[i].callback.SafeCall();
                    // Repeat is read after the callback, so a timeout disposed inside its own
                    // callback is removed in this same pass. A repeating timeout keeps the
                    // overshoot: with delay 1 and elapsed 2.5 it fires once and continues from
                    // 0.5, and a zero delay resets to 0.
                    if (_tickersList[i].repeat)
                        _tickersList[i].elapsed = _tickersList[i].delayInSeconds > 0 ? _tickersList[i].elapsed % _tickersList[i].delayInSeconds : 0;
                    else
                    {
                        _tickersList[i].Dispose();
                        _tickersList.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
    }
}
