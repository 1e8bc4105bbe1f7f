/*
 * Lets the player drag a model from a scrolling list onto the table. SelectModel starts a drag by
 * storing the model and sizing a follow icon. Each frame, Update moves the icon under the pointer.
 * It shows the icon only while the pointer is outside the scroll rect, and holds the scroll
 * position fixed meanwhile. On release over the table elements, the squared line's parent or the
 * background, the drop point goes to the IAddModelAtPosition component. Any release, or disabling
 * the component, ends the drag.
 */
using Framework.Common;
using Framework.Mvvm;
using Framework.Touch;
using Game.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Framework.Extensions;

namespace Game.Table
{
	public class DragAndDropAddModel : ObservableBehaviour
	{
		[SerializeField, Observes(typeof(bool))]
		private Observer _isRotatedObserver;
		[SerializeField]
		private ScrollRect _scrollRect;
		[SerializeField]
		private RawImage _selectIcon;
		[SerializeField]
		private MonoBehaviour _addModelAtPosition;

		private ObservableAction<ModelDataModel> _selectModel;
		private Observable<ModelDataModel> _selectedModel;
		private Observable<int> _id;
		private Observable<int> _version;

		private Vector2 _dropPosition;
		private float _lastNormalizedPosition;
		private GameObject _lastPointerEnter;

		public DragAndDropAddModel()
		{
			AddObservable(nameof(_selectModel), out _selectModel).Value = SelectModel;
			AddObservable(nameof(_selectedModel), out _selectedModel);
			AddObservable(nameof(_id), out _id);
			AddObservable(nameof(_version), out _version);
		}

		private void SelectModel(ModelDataModel model)
		{
			// The old texture is cleared only when a different id is picked, so reselecting the
			// same model keeps it.
			if (_id.Value != model.id)
			{
				_selectIcon.texture = null;
			}

			_selectedModel.Value = model;
			_id.Value = model.id;
			_version.Value = model.version;
			_dropPosition = Vector2.zero;


			if (model.image_scale > 0)
			{
				// Icon scale divides out the model's image scale and this object's scale, then
				// applies the table's scale: image_scale 2, own scale 1 and table scale 0.5 give
				// 0.25.
				_selectIcon.transform.SetScale(1 / model.image_scale / transform.localScale.x * Locator.Get<TableComponents>().TableElements.localScale.x);
				_selectIcon.rectTransform.SetSize(model.texture_width, model.texture_height);
			}
			else
			{
				// Without an image scale, the icon is fitted into a 50-unit box by aspect ratio,
				// then given scale 2: a 100x50 icon has factor 2 and becomes 50x25.
				var factor = _selectIcon.rectTransform.sizeDelta.x / _selectIcon.rectTransform.sizeDelta.y;
				if (factor > 1)
				{
					_selectIcon.rectTransform.SetSize(50, 50 / factor);
				} 
				else
				{
					_selectIcon.rectTransform.SetSize(50 * factor, 50);
				}

				_selectIcon.transform.SetScale(2);
			}
		}

		private void Update()
		{
			if (_selectedModel.Value != null)
			{
				if (Input.GetMouseButton(0) ||
					(Input.touchCount > 0 && Input.touches[0].phase != TouchPhase.Ended))
				{
					// The pointer target is sampled only while pressed, so on the release frame
					// _lastPointerEnter still holds the last object under the pointer.
					var pointer = ExtendedStandaloneInputModule.Instance.GetPointerEventData(TouchManager.TOUCH_ID_MOUSE);

					_lastPointerEnter = pointer.pointerEnter;
				}
				if (_lastPointerEnter != null &&
					!_lastPointerEnter.transform.IsChildOf(_scrollRect.transform))
				{
					if (!_selectIcon.gameObject.activeSelf)
					{
						_selectIcon.gameObject.SetActive(true);
						_lastNormalizedPosition = _scrollRect.horizontalNormalizedPosition;
					}
					// While the icon is over the table, the list stays pinned at the position it
					// had when the icon appeared, so dragging does not scroll it.
					_scrollRect.horizontalNormalizedPosition = _lastNormalizedPosition;
				}
				else if (_selectIcon.gameObject.activeSelf)
				{
					_selectIcon.gameObject.SetActive(false);
				}

				Vector2 offset = Vector2.zero;
				// The offset moves the icon by the model's pivot distance from its texture centre,
				// scaled to world units. When rotated, the icon turns 180 degrees and the offset
				// is negated.
				if (_selectedModel.Value.image_scale > 0 && _isRotatedObserver.IsSet() && _isRotatedObserver.GetValue<bool>())
				{
					offset.x = -(_selectedModel.Value.texture_width / 2f - _selectedModel.Value.pivot_x * _selectedModel.Value.image_scale) * _selectIcon.transform.GetScale() * transform.lossyScale.x;
					offset.y = -(_selectedModel.Value.texture_height / 2f - _selectedModel.Value.pivot_y * _selectedModel.Value.image_scale) * _selectIcon.transform.GetScale() * transform.lossyScale.y;
					_selectIcon.transform.SetRotation2D(180);
				}
				else
				{
					if (_selectedModel.Value.image_scale > 0)
					{
						offset.x = (_selectedModel.Value.texture_width / 2f - _selectedModel.Value.pivot_x * _selectedModel.Value.image_scale) * _selectIcon.transform.GetScale() * transform.lossyScale.x;
						offset.y = (_selectedModel.Value.texture_height / 2f - _selectedModel.Value.pivot_y * _selectedModel.Value.image_scale) * _selectIcon.transform.GetScale() * transform.lossyScale.y;
						_selectIcon.transform.SetRotation2D(0);
					}
				}
				_selectIcon.transform.position = TouchManager.GetTouchPosition(TouchManager.TOUCH_ID_MOUSE) + offset;


				if (TouchManager.MouseUpTrigger())
				{
					if (_lastPointerEnter != null)
					{
						if (_lastPointerEnter.transform.IsChildOf(Locator.Get<TableComponents>().TableElements) ||
							_lastPointerEnter.transform.IsChildOf(Locator.Get<TableComponents>().SquaredLine.parent) ||
							_lastPointerEnter.transform.IsChildOf(Locator.Get<TableComponents>().Background.transform))
						{
							// The drop point is taken in the local space of Ground's parent.
							_dropPosition = Locator.Get<TableComponents>().Ground.transform.parent.InverseTransformPoint(TouchManager.GetTouchPosition(TouchManager.TOUCH_ID_MOUSE));

							_addModelAtPosition.GetComponent<IAddModelAtPosition>().AddModel(_selectedModel, _dropPosition);
						}
					}
					// Cleared whether or not the drop landed on the table, which ends the drag.
					_selectedModel.Value = null;
					_dropPosition = Vector2.zero;
				}
			}
			else if (_selectIcon.gameObject.activeSelf)
			{
				_selectIcon.gameObject.SetActive(false);
			}
		}

		private void OnDisable()
		{
			_selectedModel.Value = null;
			_dropPosition = Vector2.zero;
		}
	}
}
