/*
 * Makes its parent RectTransform a movable, pinnable, resizable window. Awake puts a TouchManager
 * on that parent. A touch brings the window to the front, and dragging moves it within the
 * parent's bounds. Update changes the window's width while a separate resize TouchManager is
 * moving. Bound actions open or close the window, toggle its visibility, flip the pin flag and
 * switch between two scales.
 */
using Framework.Extensions;
using Framework.Mvvm;
using Framework.Touch;
using Game.Common;
using Game.Common.BinaryData;
using Game.Common.Data;
using UnityEngine;

namespace Game.Table
{
	public class DraggableWindow : ObservableBehaviour
	{
		private bool _increasedScale = false;
		[SerializeField] private TouchManager _resizeTouchManager;
		[SerializeField] private Vector2 _minMaxWidth;

		private const int _chatSize = 290;

		private Transform _window;

		/// <summary>
		/// Lazily cached parent cast to RectTransform; it is null if the parent is not one.
		/// </summary>
		private Transform Window
		{
			get
			{
				if (_window == null)
				{
					_window = transform.parent as RectTransform;
				}
				return _window;
			}
		}

		internal Observable<bool> _isPinned;

		private ObservableAction _open;
		private ObservableAction _close;
		private ObservableAction _togglePin;
		private ObservableAction _toggleOpenClose;
		private ObservableAction _toggleIncreasedScale;

		private TouchManager _touchManager;
		
		public DraggableWindow()
		{
			AddObservable(nameof(_isPinned), out _isPinned);
			AddObservable(nameof(_togglePin), out _togglePin).Value = TogglePin;
			AddObservable(nameof(_open), out _open).Value = Open;
			AddObservable(nameof(_close), out _close).Value = Close;
			AddObservable(nameof(_toggleOpenClose), out _toggleOpenClose).Value = ToggleOpenClose;
			AddObservable(nameof(_toggleIncreasedScale), out _toggleIncreasedScale).Value = ToggleIncreasedScale;
		}

		private void Awake()
		{
			_touchManager = Window.GetOrAddComponent<TouchManager>();
			_touchManager.SetTouchDownDelegate(OnTouchDown, true);
			_touchManager.SetTouchMoveDelegate(OnTouchMove, true);
			_touchManager.disablePointerExitHandler = true;

			_togglePin.Value = TogglePin;

			Window.SetAsLastSibling();
			// Base scale is 0.7, or 1.05 when increased.
			Window.SetScale(0.7f * (_increasedScale ? 1.5f : 1) );
		}

		private void ToggleIncreasedScale()
		{
			_increasedScale = !_increasedScale;
			Window.SetScale(0.7f * (_increasedScale ? 1.5f : 1));
		}

		private void TogglePin()
		{
			_isPinned.Value = !_isPinned.Value;
		}

		private void Open()
		{
			Window.gameObject.SetActive(true);
		}

		private void Close()
		{
			Window.gameObject.SetActive(false);
		}

		private void ToggleOpenClose()
		{
			Window.gameObject.SetActive(!Window.gameObject.activeSelf);
		}

		private void OnTouchDown()
		{
			Window.SetAsLastSibling();
		}

		private void OnTouchMove()
		{
			var x = Window.GetX();
			var y = Window.GetY();
			var parentRectTransform = Window.parent as RectTransform;
			// X may run past the parent's left edge by _chatSize: a parent 1000 wide allows x from
			// -790 to 500, while y stays within half the parent's height either way.
			x = Mathf.Clamp(x + _touchManager.deltaMovementPosition.x, -parentRectTransform.rect.width / 2 - _chatSize, parentRectTransform.rect.width / 2);
			Window.SetX(x);

			y = Mathf.Clamp(y + _touchManager.deltaMovementPosition.y, -parentRectTransform.rect.height / 2, parentRectTransform.rect.height / 2);
			Window.SetY(y);
		}

		private void OnEnable()
		{
			// Skips reordering when the parent is not a RectTransform.
			if (Window != null)
			{
				Window.SetAsLastSibling();
			}
		}

		private void Update()
		{
			if (_resizeTouchManager != null && _resizeTouchManager.isMoving)
			{
				var rectTransform = transform.parent as RectTransform;
				// The drag delta is divided by lossyScale to convert it into local width units,
				// then clamped between _minMaxWidth.x and _minMaxWidth.y.
				rectTransform.SetSizeWidth(Mathf.Clamp(rectTransform.GetSizeWidth() + _resizeTouchManager.deltaMovementPosition.x / rectTransform.lossyScale.x, _minMaxWidth.x, _minMaxWidth.y));
			}
		}
	}
}
