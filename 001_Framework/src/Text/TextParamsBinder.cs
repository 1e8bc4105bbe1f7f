/*
 * Builds a string from the composite format pattern _string and the values of several observers,
 * and publishes it through the "_parsedString" observable. Any parameter change rebuilds every
 * parameter from its observer and turns it into text. Each parameter is URL-escaped before being
 * substituted with String.Format. Nothing is published until a parameter changes.
 */
using System;
using Framework.Common.Text;
using Framework.Mvvm;
using UnityEngine;
using UnityEngine.Networking;

namespace Framework.Text
{
    public class TextParamsBinder : ObservableBehaviour
    {
        // The String Expression
        [SerializeField]
        private string _string = default;

        // Different types can be bound to Set to know on which bindings to inject
        [Observes(types: new[]
            {
                typeof(LocalizableString),
                typeof(string),
                typeof(int),
                typeof(double),
            }
        )]
        [SerializeField]
        private Observer[] _paramsObservers = default;

        // List of params
        private string[] _params;

        // Parsed string result
        private Observable<string> _parsedString;

        public TextParamsBinder()
        {
            AddObservable("_parsedString", ref _parsedString);
        }

        private void Start()
        {
            if (_paramsObservers != null)
            {
                for (int i = 0; i < _paramsObservers.Length; i++)
                {
                    if (_paramsObservers[i] != null && _paramsObservers[i].IsSet())
                    {
                        _paramsObservers[i].AddListener<string>(BindParams);
                        _paramsObservers[i].AddListener<int>(BindParams);
                        _paramsObservers[i].AddListener<double>(BindParams);
                        _paramsObservers[i].AddListener<LocalizableString>(BindParams);
                    }
                }
            }
        }

        // Bind params and update text accordingly
        private void BindParams(int newParams)
        {
            GenerateParams();
        }

        private void BindParams(double newParams)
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
                // Slots whose observer is not set stay null, and String.Format writes a null
                // argument as an empty string.
                _params = new string[_paramsObservers.Length];
                for (int i = 0; i < _paramsObservers.Length; i++)
                {
                    if (_paramsObservers[i] != null && _paramsObservers[i].IsSet())
                    {
                        // A LocalizableString value, or any type not matched below, leaves this as
                        // an empty string.
                        string newParams = "";

                        if (_paramsObservers[i].GetValueType() == typeof(string))
                        {
                            newParams = _paramsObservers[i].GetValue<string>();
                        }
                        else if (_paramsObservers[i].GetValueType() == typeof(int))
                        {
                            newParams = _paramsObservers[i].GetValue<int>()
                                .ToString();
                        }
                        else if (_paramsObservers[i].GetValueType() == typeof(double))
                        {
                            // The invariant culture always writes a "." decimal point, so 1.5
                            // becomes "1.5".
                            newParams = _paramsObservers[i].GetValue<double>()
                                .ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }

                        // Escaping lets the result be used in a URL. For example, "&" becomes
                        // "%26".
                        _params[i] = UnityWebRequest.EscapeURL(newParams);
                    }
                }

                // Update text with new params
                if (_params != null)
                {
                    _parsedString.Value = String.Format(_string, _params);
                }
            }
        }
    }
}
