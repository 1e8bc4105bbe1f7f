/*
 * Shortcuts to the main camera, used as the UI camera, and to the screen height in pixels.
 */
using UnityEngine;

namespace Framework.Display
{
    public static class ScreenSizeHelper
    {
        public static Camera UICamera => Camera.main;

        public static float Height => Screen.height;
    }
}
