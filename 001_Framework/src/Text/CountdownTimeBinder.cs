/*
 * Shows a live countdown text toward a target time, given either as an absolute timestamp or as
 * seconds from now. Each new target disposes the running timer, stores the target and starts a
 * repeating ticker that calls OnTick every _evaluateEverySeconds. OnTick writes the formatted
 * remaining time to _formattedString. Once the target is reached, it disposes the ticker and fires
 * the completion action.
 */
using System;
using Framework.Common;
using Framework.Extensions;
using Framework.Mvvm;
using Framework.Ticker;
using UnityEngine;

namespace Framework.Text
{
    public class CountdownTimeBinder : ObservableBehaviour
    {
        [SerializeField] [Observes(typeof(long))]
        private Observer _timeStamp;

        [SerializeField] [Observes(typeof(int))]
        private Observer _seconds;

        [SerializeField] private float _evaluateEverySeconds = 1;
        [SerializeField] private TimeSpanExtensions.RangeDisplay 	_rangeDisplay = TimeSpanExtensions.RangeDisplay.SHORT;
        [SerializeField] private bool _lexicalDisplay = true;

        [SerializeField] [Header("On Complete")] private ActionObserver _onCompleteAction;

        private Observable<string> _formattedString;
        private TickerTimeout _tickerTimeout;
        private long _lastTimeStamp;

        
        protected CountdownTimeBinder()
        {
            AddObservable(nameof(_formattedString), ref _formattedString);
        }


        private void Start()
        {
            // The timestamp input wins; the seconds input is only listened to when no timestamp
            // observer is set.
            if (_timeStamp != null && _timeStamp.IsSet())
                _timeStamp.AddListener<long>(OnChangeTimeStamp);
            else if (_seconds != null && _seconds.IsSet())
                _seconds.AddListener<int>(OnChangeSeconds);
        }


        private void OnChangeSeconds(int seconds)
        {
            OnChangeTimeStamp(Timestamp.Now() + seconds);
        }


        private void OnChangeTimeStamp(long timeStamp)
        {
            if (_tickerTimeout != null)
                _tickerTimeout.Dispose();

            // A zero or past target only stops the previous countdown: the text keeps its last
            // value and completion does not fire.
            if (timeStamp > 0 && timeStamp > Timestamp.Now())
            {
                _lastTimeStamp = timeStamp;
                _tickerTimeout = TickerController.AddTimeout(_evaluateEverySeconds, OnTick, true);
                // Ticking once right away shows the text without waiting for the first interval.
                OnTick();
            }
        }

        
        private void OnTick()
        {
            var now = Timestamp.Now();
            // The timestamp difference is treated as seconds, so a target 90 ahead of now gives a
            // span of 1 min 30 s.
            var timeSpan = new TimeSpan((_lastTimeStamp - now) * TimeSpan.TicksPerSecond);
            _formattedString.Value = timeSpan.FormatTime(_rangeDisplay, _lexicalDisplay);

            if (_lastTimeStamp - now <= 0 && timeSpan.TotalSeconds <= 0)
            {
                if (_tickerTimeout != null)
                    _tickerTimeout.Dispose();
                _onCompleteAction.Invoke();
            }
        }


        private void OnDestroy()
        {
            _timeStamp.SafeDispose();
            _seconds.SafeDispose();
            _tickerTimeout.SafeDispose();
        }
    }
}
