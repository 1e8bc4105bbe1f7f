/*
 * Resizes its RectTransform each LateUpdate, also in edit mode, to the preferred width and/or
 * height of the TextMeshPro text, each axis capped on its own by _maxSize. Start caches the
 * components and applies the size once. OnEnable applies it again, but before Start has run the
 * cached fields are null, so that call does nothing.
 */
using TMPro;
using UnityEngine;

namespace Framework.Text
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(TMP_Text))]
    [RequireComponent(typeof(RectTransform))]
    public class TextAffectRectTransform : MonoBehaviour
    {
        private TMP_Text _tmp;
        private RectTransform _rectTransform;

        /// <summary>
        /// An axis is capped only when its value is above 0.
        /// </summary>
        [SerializeField]
        [Tooltip("0 means no Max")]
        private Vector2 _maxSize;
        [SerializeField]
        private bool _affectWidth;
        [SerializeField]
        private bool _affectHeight;

        void Start()
        {
            _tmp = gameObject.GetComponent<TMP_Text>();
            _rectTransform = transform as RectTransform;
            LateUpdate();
        }

        private void OnEnable()
        {
            LateUpdate();
        }

        private void LateUpdate()
        {
            if (_tmp != null && _rectTransform != null)
            {
                // Starts from the current size, so an axis that is not affected keeps its value.
                Vector2 updatedSizeDelta = _rectTransform.sizeDelta;

                if (_affectWidth)
                {
                    // With a preferred width of 250 and _maxSize.x of 200 the width becomes 200.
                    // With _maxSize.x of 0 it stays 250.
                    updatedSizeDelta.x = Mathf.Max(0, _tmp.preferredWidth);
                    if (_maxSize.x > 0 && _maxSize.x < _tmp.preferredWidth)
                    {
                        updatedSizeDelta.x = _maxSize.x;
                    }
                }

                if (_affectHeight)
                {
                    updatedSizeDelta.y = Mathf.Max(0, _tmp.preferredHeight);
                    if (_maxSize.y > 0 && _maxSize.y < _tmp.preferredHeight)
                    {
                        updatedSizeDelta.y = _maxSize.y;
                    }
                }

                _rectTransform.sizeDelta = updatedSizeDelta;
            }
        }
    }
}
