/*
 * Binds a TMP_InputField both ways to a string or int observable and forwards the field's events
 * to action observers. Observable changes are written into the field text. User edits, end of edit
 * and submit write the text back, parsing it for int observables. A selected flag and a Select
 * action are published for bindings. Update also handles Tab: it collects visible input fields,
 * orders them top to bottom and then left to right, and moves focus forward, or backward with
 * Shift.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Framework.Display;
using Framework.Extensions;
using Framework.Mvvm;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Framework.Text
{
    [RequireComponent(typeof(TMP_InputField))]
    [DisallowMultipleComponent]
    public class InputFieldBinder : ObservableBehaviour
    {
        private ObservableAction _select;
        
        [Header("Auto writes back to Observable")]
        [SerializeField] [Observes(typeof(string), typeof(int))]
        private Observer _stringObserver;

        [Space][SerializeField] [Tooltip("Triggered when user submits.")]
        private ActionObserver _onSubmit;

        [SerializeField] [Tooltip("Triggered when user selects out of text.")]
        private ActionObserver _onEndEdit;
        
        [SerializeField] [Tooltip("Triggered when user changes text.")]
        private ActionObserver _onChangeText;
        
        private TMP_InputField _text;
        private string _selectedString;
        private Observable<bool> _selected;
        
        
        public InputFieldBinder() : base()
        {
            AddObservable(nameof(_selected), ref _selected, false);
            // The Select action's value is this binder's Select method, so bindings can give the
            // field focus.
            AddObservable(nameof(_select), ref _select).Value = Select;
        }


        private void Start()
        {
            _text = GetComponent<TMP_InputField>();
            // Without an observer no listener is wired, so the submit, end-edit and change actions
            // never fire either.
            if (_text == null || _stringObserver == null)
                return;
            
            _text.onSubmit.AddListener(Submit);
            _text.onSelect.AddListener(OnSelect);
            _text.onDeselect.AddListener(OnDeselect);
            _text.onEndEdit.AddListener(OnEndEdit);
            _text.onValueChanged.AddListener(OnEdit);

            _stringObserver.AddListener<string>(OnChange);
            _stringObserver.AddListener<int>(OnChange);
        }


        public void Select()
        {
            // Select may run before Start has fetched the component.
            if (_text == null)
                _text = GetComponent<TMP_InputField>();
            _selected.Value = true;
            _text.Select();
            _text.ActivateInputField();
        }
        

        private void OnChange(string s)
        {
            if (string.IsNullOrEmpty(s))
                s = string.Empty;
            _text.text = s;
        }


        private void OnChange(int i)
        {
            _text.text = i.ToString();
        }
        
        
        private void OnEdit(string s)
        {
            // On a cancelled edit, the text captured when the field was selected is written back
            // instead of the edited text.
            if(_text.wasCanceled)
                s = _selectedString;

            if (_stringObserver.IsSet())
            {
                // For an int observable, text that does not parse, such as an empty field or 12a,
                // leaves the value unchanged.
                if (_stringObserver.Observable.GetValueType() == typeof(string))
                    ((Observable<string>) _stringObserver.Observable).Value = s;
                else if (_stringObserver.Observable.GetValueType() == typeof(int) && int.TryParse(s, out var i))
                    ((Observable<int>) _stringObserver.Observable).Value = i;
            }
            
            // The focus check keeps text changes made while unfocused, such as those from
            // OnChange, from firing the change action.
            if (_text.isFocused)
                _onChangeText.Invoke();
        }


        private void OnSelect(string s)
        {
            _selectedString = s;
            _selected.Value = true;
        }
        
        
        private void OnDeselect(string s)
        {
            _selected.Value = false;
        }
        
        
        private void OnEndEdit(string s)
        {
            OnEdit(s);
            if (!_text.wasCanceled)
                _onEndEdit.Invoke();
        }


        private void Submit(string s)
        {
            OnEdit(s);
            // The text is written back first; the action then fires only when the edit was not
            // cancelled and Space is not held.
            if (!_text.wasCanceled && !Input.GetKey(KeyCode.Space))
                _onSubmit.Invoke();
        }
        


        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                var fields = FindObjectsOfType<TMP_InputField>();
                if (fields is {Length: > 0})
                {
                    var lst = fields.ToList();
                    for (var i = lst.Count - 1; i >= 0; i--)
                    {
                        var ped = new PointerEventData(EventSystem.current);
                        // A field is kept only when the first UI raycast hit at its text position
                        // is an object named Caret; fields with no hit or with another object on
                        // top are dropped. The loop runs backward so RemoveAt does not skip
                        // entries.
                        ped.position = ScreenSizeHelper.UICamera.WorldToScreenPoint(lst[i].textComponent.transform.position);
                        var results = new List<RaycastResult>();
                        EventSystem.current.RaycastAll(ped, results);
                        if (results.Count > 0)
                        {
                            if (results[0].gameObject.name == "Caret")
                                continue;
                        }   
                        lst.RemoveAt(i);
                    }

                    if (lst.Count > 1)
                    {
                        // Higher y comes first, then lower x: fields at (0,100), (50,100) and
                        // (0,0) sort in that order.
                        lst.Sort((a, b) =>
                        {
                            var p = a.transform.position;
                            var p2 = b.transform.position;
                            if (p.y < p2.y)
                                return 1;
                            if (p.y > p2.y)
                                return -1;
                            if (p.x < p2.x)
                                return -1;
                            if (p.x > p2.x)
                                return 1;
                            return 0;
                        });
                    }
                    var selectedObject = EventSystem.current.currentSelectedGameObject;
                    // Every binder runs this check, so with nothing selected each of them focuses
                    // the same first field. Otherwise only the binder whose field is focused moves
                    // the focus.
                    if (lst.Count > 0 && selectedObject == null)
                    {
                        lst[0].ActivateInputField();
                        lst[0].Select();
                    }
                    else if(lst.Count > 1 && _text.isFocused)
                    {
                        // A focused field dropped by the raycast filter is not in the list, and
                        // then Tab does nothing here.
                        var idx = lst.IndexOf(_text);
                        if (idx != -1)
                        {
                            TMP_InputField field;
                            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                                field = lst.GetPreviousOrLoop(idx);
                            else
                                field = lst.GetNextOrLoop(idx);
                            field.ActivateInputField();
                            field.Select();
                        }
                    }
                }
            }
            
        }

        private void OnDestroy()
        {
            _stringObserver.Dispose();
        }
    }
}
