/*
 * Converts Unity colours to hex text, ignoring alpha.
 */
using System;
using UnityEngine;

namespace Framework.Common.Display
{
    public static class DisplayUtils
    {
        /// <summary>
        /// "RRGGBB", upper-case; for example red gives "FF0000".
        /// </summary>
        public static string ColorToHex(Color color)
        {
            return $"{ToByte(color.r):X2}{ToByte(color.g):X2}{ToByte(color.b):X2}";
        }


        private static int ToByte(float f)
        {
            // Clamps to 0..1 before scaling, so 0.5 gives 127.5, which rounds to 128 (hex 80).
            return (int)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
        }
    }
}
