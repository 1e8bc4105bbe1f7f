// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): selection and UI raycasts.
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		private static EventSystem _current;
		private GameObject _selected;

		public static EventSystem current
		{
			// Creates one when none exists; Unity gives null.
			get => _current ? _current : _current = new GameObject("EventSystem").AddComponent<EventSystem>();
			set => _current = value;
		}

		public GameObject currentSelectedGameObject => _selected ? _selected : null;

		public void SetSelectedGameObject(GameObject selected)
		{
			if (_selected == selected)
				return;
			var previous = _selected;
			_selected = selected;
			if (previous)
				previous.GetComponent<TMP_InputField>()?.OnDeselected();
			if (selected)
				selected.GetComponent<TMP_InputField>()?.OnSelected();
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			var scene = Host.Scene();
			// Objects without a Graphic are hit too, unlike Unity.
			for (var i = scene.Count - 1; i >= 0; i--)
				if (scene[i].activeInHierarchy && scene[i].transform is RectTransform rect && rect.Contains(eventData.position)
					&& scene[i].GetComponent<Graphic>()?.raycastTarget != false)
					raycastResults.Add(new RaycastResult { gameObject = scene[i] });
		}

		private void OnEnable() => _current = this;
	}
}
