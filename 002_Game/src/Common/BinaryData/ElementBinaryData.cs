/*
 * Serializable record of one element: name, wounds, owning user id, rotation and size.
 */
using System;

namespace Game.Common.BinaryData
{
    [Serializable]
    public class ElementBinaryData
    {
        public string name;
        public int wounds;
        public int userId;
        public float rotation;
        public float width;
        public float length;
    }
}
