/*
 * Turns mouse or touch input into press and drag callbacks for the UI object that owns the touch.
 * Each frame, Update starts a touch when a press lands over this manager. While the press is held
 * and stays over it, unless disablePointerExitHandler is set, Update stores the movement since the
 * last frame in deltaMovementPosition and fires the move callbacks only when that movement is
 * non-zero. Releasing, or leaving the object, ends the touch and clears the movement fields.
 * Callbacks are added or removed through the two Set...Delegate methods.
 */
using System;
using UnityEngine;

namespace Framework.Touch
{
    public class TouchManager : MonoBehaviour
    {
        public const int TOUCH_ID_MOUSE = -1;

        public bool disablePointerExitHandler;
        public Vector2 deltaMovementPosition;
        public bool isMoving;

        private Action _onTouchDown;
        private Action _onTouchMove;
        private bool _isTouching;
        private Vector2 _lastPosition;

        public void SetTouchDownDelegate(Action action, bool add)
        {
            if (add)
                _onTouchDown += action;
            else
                _onTouchDown -= action;
        }

        public void SetTouchMoveDelegate(Action action, bool add)
        {
            if (add)
                _onTouchMove += action;
            else
                _onTouchMove -= action;
        }

        public static Vector2 GetTouchPosition(int id)
        {
            foreach (var touch in Input.touches)
            {
                // TOUCH_ID_MOUSE matches the first touch; with no matching touch, the mouse
                // position is returned.
                if (id == TOUCH_ID_MOUSE || touch.fingerId == id)
                    return touch.position;
            }
            return Input.mousePosition;
        }

        public static bool MouseUpTrigger()
        {
            // True in the frame the left button or any touch is released.
            return Input.GetMouseButtonUp(0) || HasTouch(TouchPhase.Ended);
        }

        private static bool HasTouch(TouchPhase phase)
        {
            foreach (var touch in Input.touches)
            {
                if (touch.phase == phase)
                    return true;
            }
            return false;
        }

        private void Update()
        {
            var position = GetTouchPosition(TOUCH_ID_MOUSE);
            // A new press over this manager restarts tracking, even while a touch is already
            // active.
            if ((Input.GetMouseButtonDown(0) || HasTouch(TouchPhase.Began)) && IsOver(position))
            {
                _isTouching = true;
                _lastPosition = position;
                _onTouchDown?.Invoke();
            }
            else if (_isTouching)
            {
                // The press counts as held while the left button is down, or while touches exist
                // and none of them, nor the left button, was released this frame.
                var held = Input.GetMouseButton(0) || (Input.touchCount > 0 && !MouseUpTrigger());
                if (held && (disablePointerExitHandler || IsOver(position)))
                {
                    deltaMovementPosition = position - _lastPosition;
                    _lastPosition = position;
                    isMoving = deltaMovementPosition != Vector2.zero;
                    if (isMoving)
                        _onTouchMove?.Invoke();
                }
                else
                {
                    _isTouching = false;
                    isMoving = false;
                    deltaMovementPosition = Vector2.zero;
                }
            }
        }

        /// <summary>
        /// Like Unity's event bubbling: the nearest TouchManager above the topmost hit takes the touch.
        /// </summary>
        private bool IsOver(Vector2 position)
        {
            for (var t = ExtendedStandaloneInputModule.RaycastTop(position)?.transform; t != null; t = t.parent)
            {
                var touchManager = t.GetComponent<TouchManager>();
                if (touchManager != null)
                    return touchManager == this;
            }
            return false;
        }
    }
}
