using System;
using Framework.Common;
using Framework.Common.Display;
using Framework.Common.Text;
using Framework.Display;
using Framework.Extensions;
using Framework.Mvvm;
using TMPro;
using UnityEngine;

namespace Framework.Text
{
    /// <summary>
    /// Wraps a bound string or formatted number in TextMeshPro rich-text tags and publishes it as
    /// the "_string" observable.
    /// </summary>
    public class TMPStringFormatter : ObservableBehaviour
    {
        // Different types can be bound to Set to know on which bindings to inject
        [Observes(types: new[] { typeof(string), typeof(int), typeof(double) })]
        [SerializeField]
        private Observer _stringObserver = default;

        // Different types can be bound to Set to know on which bindings to inject
        [Header("Format")]
        [SerializeField]
        private NumberToString.Format _numberFormat = NumberToString.Format.None;

        // Do you want to change color only
        [Header("Color")]
        [SerializeField]
        private bool _modifyColor;

        // Color to apply
        [SerializeField]
        private Color _color;

        // Will apply following monospace value
        [Header("MonoSpace (em)")]
        [SerializeField]
        private float _monoSpace;

        // New string parsed
        private Observable<string> _string;

        protected TMPStringFormatter()
        {
            // Registers the observable at construction so bindings can find it by name.
            AddObservable("_string", ref _string);
        }

        private void Start()
        {
            if (_stringObserver != null && _stringObserver.IsSet())
            {
                _stringObserver.AddListener<string>(BindText);
                _stringObserver.AddListener<int>(BindNumber);
                _stringObserver.AddListener<double>(BindNumber);
            }
        }

        private void BindText(string s)
        {
            if (_modifyColor)
            {
                string color = DisplayUtils.ColorToHex(_color);
                s = "<color=#" + color + ">" + s + "</color>";
            }

            // Monospace is applied only above 0.001 em, so 0 turns it off. Example: 0.6 gives
            // <mspace=0.6em>text</mspace>.
            if (_monoSpace > 0.001f)
            {
                s = String.Format("<mspace={0}em>{1}</mspace>", _monoSpace, s);
            }

            _string.Value = s;
        }

        private void BindNumber(int i)
        {
            BindText(NumberToString.Parse(i, _numberFormat));
        }

        private void BindNumber(double i)
        {
            BindText(NumberToString.Parse(i, _numberFormat));
        }
        
        private void OnDestroy()
        {
            _stringObserver.SafeDispose();
        }
    }
}
