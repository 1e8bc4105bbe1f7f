// Stand-in for TextMesh Pro's TMP_InputField (TMPro): focus (taken in LateUpdate, as TMP does), submit, cancel, a Caret child.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TMPro
{
	public class TMP_InputField : MonoBehaviour
	{
		[SerializeField] private TMP_Text _textComponent;
		[SerializeField] private string _text = "";
		[SerializeField] private GameObject _caret;
		private string _originalText;
		private bool _activate;

		public UnityEvent<string> onValueChanged { get; set; } = new();
		public UnityEvent<string> onEndEdit { get; set; } = new();
		public UnityEvent<string> onSubmit { get; set; } = new();
		public UnityEvent<string> onSelect { get; set; } = new();
		public UnityEvent<string> onDeselect { get; set; } = new();
		public bool isFocused { get; private set; }
		public bool wasCanceled { get; private set; }

		public string text
		{
			get => _text;
			set
			{
				value ??= "";
				if (_text == value)
					return;
				_text = value;
				if (_textComponent)
					_textComponent.text = value;
				onValueChanged.Invoke(value);
			}
		}

		public TMP_Text textComponent
		{
			get => _textComponent;
			set
			{
				_textComponent = value;
				SyncCaret();
			}
		}

		public void Select() => EventSystem.current.SetSelectedGameObject(gameObject);

		public void ActivateInputField()
		{
			if (EventSystem.current.currentSelectedGameObject != gameObject)
				Select();
			else
				_activate = true;
		}

		public void DeactivateInputField()
		{
			if (!isFocused)
				return;
			if (wasCanceled)
				text = _originalText;
			isFocused = false;
			onEndEdit.Invoke(_text);
		}

		internal void OnSelected()
		{
			_activate = true;
			onSelect.Invoke(_text);
		}

		internal void OnDeselected()
		{
			_activate = false;
			DeactivateInputField();
			onDeselect.Invoke(_text);
		}

		internal void SyncCaret()
		{
			if (!_caret)
				_caret = new GameObject("Caret", typeof(RectTransform));
			_caret.transform.SetParent(transform, false);
			_caret.transform.SetAsLastSibling();
			((RectTransform)_caret.transform)._match = _textComponent ? _textComponent.rectTransform : null;
		}

		private void Focus()
		{
			if (isFocused)
				return;
			isFocused = true;
			wasCanceled = false;
			_originalText = _text;
		}

		private void OnEnable() => SyncCaret();

		private void LateUpdate()
		{
			if (_activate)
				Focus();
			_activate = false;
		}

		/// <summary>
		/// Only Return, keypad Enter and Escape are read here, so typed characters never change the
		/// text. In TMP, keystrokes edit the text while the field is focused.
		/// </summary>
		private void Update()
		{
			if (!isFocused)
				return;
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
			{
				onSubmit.Invoke(_text);
				DeactivateInputField();
			}
			else if (Input.GetKeyDown(KeyCode.Escape))
			{
				wasCanceled = true;
				DeactivateInputField();
				EventSystem.current.SetSelectedGameObject(null);
			}
		}
	}
}
