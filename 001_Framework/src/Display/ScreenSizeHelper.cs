using UnityEngine;

namespace Framework.Display
{
    public static class ScreenSizeHelper
    {
        private static Camera _uiCamera;

        /// <summary>
        /// The camera rendering the UI: the main camera unless one is set.
        /// </summary>
        public static Camera UICamera
        {
            get => _uiCamera != null ? _uiCamera : Camera.main;
            set => _uiCamera = value;
        }

        public static float Height => Screen.height;
    }
}
