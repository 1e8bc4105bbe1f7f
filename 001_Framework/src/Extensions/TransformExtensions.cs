/*
 * Shortcuts that set or read one part of a Transform's local position, scale or rotation, or of a
 * RectTransform's sizeDelta, leaving the other parts unchanged.
 */
using UnityEngine;

namespace Framework.Extensions
{
    /// <summary>
    /// Local position, uniform local scale and 2D rotation; sizes of a RectTransform.
    /// </summary>
    public static class TransformExtensions
    {
        public static void SetScale(this Transform transform, float scale)
        {
            transform.localScale = new Vector3(scale, scale, scale);
        }


        /// <summary>
        /// Reads only x, so it matches SetScale only when the scale is uniform.
        /// </summary>
        public static float GetScale(this Transform transform)
        {
            return transform.localScale.x;
        }


        public static void SetRotation2D(this Transform transform, float angle)
        {
            // Clears x and y rotation, leaving only the angle about z, in degrees.
            transform.localEulerAngles = new Vector3(0, 0, angle);
        }


        public static void SetX(this Transform transform, float x)
        {
            // Copies localPosition, edits x and writes it back, since Vector3 is a struct and a
            // property's copy cannot be changed in place.
            var position = transform.localPosition;
            position.x = x;
            transform.localPosition = position;
        }


        public static void SetY(this Transform transform, float y)
        {
            var position = transform.localPosition;
            position.y = y;
            transform.localPosition = position;
        }


        public static float GetX(this Transform transform)
        {
            return transform.localPosition.x;
        }


        public static float GetY(this Transform transform)
        {
            return transform.localPosition.y;
        }


        public static void SetSize(this RectTransform rectTransform, float width, float height)
        {
            // sizeDelta equals the real size only when the anchors meet; with stretched anchors it
            // is the difference from the anchored area.
            rectTransform.sizeDelta = new Vector2(width, height);
        }


        public static void SetSizeWidth(this RectTransform rectTransform, float width)
        {
            rectTransform.sizeDelta = new Vector2(width, rectTransform.sizeDelta.y);
        }


        public static float GetSizeWidth(this RectTransform rectTransform)
        {
            return rectTransform.sizeDelta.x;
        }
    }
}
