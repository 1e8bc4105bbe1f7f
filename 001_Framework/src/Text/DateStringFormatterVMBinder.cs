/*
 * Reformats a date string received from a string observer into _string. The input is parsed with
 * the exact _dateFormatOrigin under the invariant culture. It is then either turned into
 * translated relative-past text or rewritten with _dateFormatResult.
 */
using System;
using System.Globalization;
using Framework.Attributes;
using Framework.Extensions;
using Framework.Mvvm;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Framework.Text
{
    public class DateStringFormatterVMBinder : ObservableBehaviour
    {
        [Observes(typeof(string))]
        [SerializeField]
        private Observer _observer = null;

        [SerializeField] private string _dateFormatOrigin;
        [SerializeField] private bool _isRelativeDate;
        [SerializeField] [ConditionalField("_isRelativeDate", true)] private string _dateFormatResult = null;

        private Observable<string> _string = null;

        protected DateStringFormatterVMBinder() : base()
        {
            AddObservable(nameof(_string), ref _string);
        }

        private void Start()
        {
            if (_observer != null && _observer.IsSet())
                _observer.AddListener<string>(BindText);
        }

        private void BindText(string s)
        {
            // The result format is needed only when not in relative mode; any missing input leaves
            // _string unchanged.
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(_dateFormatOrigin) 
                || (!_isRelativeDate && string.IsNullOrEmpty(_dateFormatResult)))
                return;

            // In relative mode a mismatched string is skipped. Otherwise ParseExact throws
            // FormatException for a string that does not match the origin format, and the result
            // is written with the current culture.
            if (_isRelativeDate)
            {
                // A date in another format is ignored, as empty input is.
                if (!DateTime.TryParseExact(s, _dateFormatOrigin, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                    return;
                _string.Value = date.RelativePast().Translate();
            }
            else
                _string.Value = DateTime.ParseExact(s, _dateFormatOrigin, CultureInfo.InvariantCulture).ToString(_dateFormatResult);
        }

        private void OnDestroy()
        {
            _observer.SafeDispose();
        }
    }
}
