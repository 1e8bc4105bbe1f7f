/*
 * Builds pointer data for a touch and finds the topmost UI object under a screen point with the
 * current EventSystem. Instance is whichever copy woke up last. TouchManager uses RaycastTop to
 * decide which manager owns a touch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Framework.Touch
{
    public class ExtendedStandaloneInputModule : MonoBehaviour
    {
        public static ExtendedStandaloneInputModule Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public PointerEventData GetPointerEventData(int id)
        {
            var position = TouchManager.GetTouchPosition(id);
            return new PointerEventData(EventSystem.current) { position = position, pointerEnter = RaycastTop(position) };
        }

        internal static GameObject RaycastTop(Vector2 position)
        {
            if (EventSystem.current == null)
            {
                return null;
            }

            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = position }, results);
            // RaycastAll sorts its results, so index 0 is the topmost hit; with no EventSystem or
            // no hit, null is returned.
            return results.Count > 0 ? results[0].gameObject : null;
        }
    }
}
