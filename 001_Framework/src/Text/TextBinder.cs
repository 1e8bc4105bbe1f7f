/*
 * Writes a string into the sibling TMP_Text, localized and formatted where set up. The main text
 * comes from _stringObserver as a string, a number or a LocalizableString, and numbers are
 * formatted through NumberToString. If that observer is not set, the text already in the component
 * is used as the default string. The parameter observers fill _textParams, which DisplayText
 * substitutes into the string's String.Format placeholders. Every update, from either kind of
 * observer, ends in DisplayText. DisplayText is public so that other components can make the text
 * show again.
 */
using System;
using Framework.Common;
using Framework.Common.Text;
using Framework.Mvvm;
using TMPro;
using UnityEngine;

namespace Framework.Text
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(TMP_Text))]
    public class TextBinder : MonoBehaviour
    {
        // Different types can be bound to Set to know on which bindings to inject
        [Observes(types: new[]
            {
                typeof(LocalizableString),
                typeof(string),
                typeof(int),
                typeof(double),
                typeof(float)
            }
        )]
        [SerializeField]
        private Observer _stringObserver;

        // Different types can be bound to Set to know on which bindings to inject
        [Observes(types: new[]
            {
                typeof(LocalizableString),
                typeof(string),
                typeof(int),
                typeof(double),
                typeof(float)
            }
        )]
        [SerializeField]
        private Observer[] _paramsObservers;

        [SerializeField]
        private NumberToString.Format _numberFormat = NumberToString.Format.None;

        /// <summary>
        /// The localization key is looked up only when this is true. Binding a LocalizableString
        /// sets it, and nothing here clears it.
        /// </summary>
        [SerializeField]
        private bool _isLocalized;
        [SerializeField]
        private LocalizableString _string;
        private TMP_Text _text;

        /// <summary>
        /// Null until a parameter changes. Slots whose observer is not set stay null.
        /// </summary>
        private string[] _textParams;

        private void Start()
        {
            _text = GetComponent<TMP_Text>();
            if (_text == null)
            {
                return;
            }

            if (_stringObserver != null && _stringObserver.IsSet())
            {
                _stringObserver.AddListener<string>(BindText);
                _stringObserver.AddListener<int>(BindNumber);
                _stringObserver.AddListener<double>(BindNumber);
                _stringObserver.AddListener<float>(BindNumber);
                _stringObserver.AddListener<LocalizableString>(BindText);
            }
            else
            {
                // Without an observer, the text written in the component becomes the fallback
                // string.
                _string.DefaultString = _text.text;
                DisplayText();
            }

            if (_paramsObservers != null)
            {
                for (int i = 0; i < _paramsObservers.Length; i++)
                {
                    if (_paramsObservers[i] != null && _paramsObservers[i].IsSet())
                    {
                        _paramsObservers[i].AddListener<string>(BindParams);
                        _paramsObservers[i].AddListener<int>(BindParams);
                        _paramsObservers[i].AddListener<double>(BindParams);
                        _paramsObservers[i].AddListener<float>(BindParams);
                        _paramsObservers[i].AddListener<LocalizableString>(BindParams);
                    }
                }
            }
        }

        private void BindText(LocalizableString s)
        {
            _isLocalized = true;
            _string = s;
            DisplayText();
        }

        private void BindText(string s)
        {
            // Clearing the key makes DisplayText show s as given, even when _isLocalized is true.
            _string.LocalizationKey = string.Empty;
            _string.DefaultString = s;
            DisplayText();
        }

        private void BindNumber(int i)
        {
            BindText(NumberToString.Parse(i, _numberFormat));
        }

        private void BindNumber(double i)
        {
            BindText(NumberToString.Parse(i, _numberFormat));
        }

        private void BindNumber(float i)
        {
            BindText(NumberToString.Parse(i, _numberFormat));
        }

        // Bind params and update text accordingly
        private void BindParams(int newParams)
        {
            // The new value is ignored, and every parameter is read again from its observer.
            GenerateParams();
        }

        private void BindParams(double newParams)
        {
            GenerateParams();
        }

        private void BindParams(float newParams)
        {
            GenerateParams();
        }

        private void BindParams(string newParams)
        {
            GenerateParams();
        }

        private void BindParams(LocalizableString s)
        {
            GenerateParams();
        }

        private void GenerateParams()
        {
            if (_paramsObservers != null)
            {
                // Slot i follows observer i, so the first observer fills {0}.
                _textParams = new string[_paramsObservers.Length];
                for (int i = 0; i < _paramsObservers.Length; i++)
                {
                    if (_paramsObservers[i] != null && _paramsObservers[i].IsSet())
                    {
                        // With a number format, int and double parameters go through
                        // NumberToString. Floats are not covered here, so they fall through to
                        // culture formatting below.
                        if (_numberFormat != NumberToString.Format.None && _paramsObservers[i].GetValueType() == typeof(int))
                        {
                            _textParams[i] = NumberToString.Parse(_paramsObservers[i].GetValue<int>(), _numberFormat);
                        }
                        else if (_numberFormat != NumberToString.Format.None && _paramsObservers[i].GetValueType() == typeof(double))
                        {
                            _textParams[i] = NumberToString.Parse(_paramsObservers[i].GetValue<double>(), _numberFormat);
                        }
                        else if (_paramsObservers[i].Observable.GetValueObject() != null &&
                                 _paramsObservers[i].GetValueType() == typeof(LocalizableString))
                        {
                            _textParams[i] = Localize(_paramsObservers[i].GetValue<LocalizableString>());
                        }
                        else if (_paramsObservers[i].Observable.GetValueObject() != null &&
                                 _paramsObservers[i].GetValueType() == typeof(string))
                        {
                            _textParams[i] = _paramsObservers[i].GetValue<string>();
                        }
                        else if (_paramsObservers[i].Observable.GetValueObject() != null &&
                                 _paramsObservers[i].GetValueType() == typeof(int))
                        {
                            _textParams[i] = _paramsObservers[i].GetValue<int>().ToString();
                        }
                        else if (_paramsObservers[i].Observable.GetValueObject() != null &&
                                 _paramsObservers[i].GetValueType() == typeof(double))
                        {
                            _textParams[i] = _paramsObservers[i].GetValue<double>()
                                .ToString(System.Globalization.CultureInfo.CurrentCulture);
                        }
                        else if (_paramsObservers[i].Observable.GetValueObject() != null &&
                                 _paramsObservers[i].GetValueType() == typeof(float))
                        {
                            _textParams[i] = _paramsObservers[i].GetValue<float>()
                                .ToString(System.Globalization.CultureInfo.CurrentCulture);
                        }
                    }
                }
            }
            DisplayText();
        }

        public void DisplayText()
        {
            if (_text == null || _string == null)
            {
                return;
            }

            string localizedString = _string.DefaultString;

            if (_isLocalized && !string.IsNullOrEmpty(_string.LocalizationKey))
            {
                localizedString = Localize(_string);
            }

            // Update text with new params
            if (_textParams != null && localizedString != null)
            {
                // With "{0} / {1}" and params "3" and "10", this gives "3 / 10". A placeholder
                // index past the end of the array makes String.Format throw a FormatException.
                localizedString = String.Format(localizedString, _textParams);
            }

            _text.text = localizedString;
        }

        private string Localize(LocalizableString l)
        {
            // If no ILocalizationService is registered, the default string is used.
            if (!Locator.Exists<ILocalizationService>())
            {
                return l.DefaultString;
            }

            return Locator.Get<ILocalizationService>()
                .Localize(l.LocalizationKey, l.DefaultString);
        }

        private void OnDestroy()
        {
            _stringObserver.Dispose();
            if (_paramsObservers != null)
            {
                for (int i = 0; i < _paramsObservers.Length; i++)
                {
                    _paramsObservers[i].Dispose();
                }
            }
        }
    }
}
