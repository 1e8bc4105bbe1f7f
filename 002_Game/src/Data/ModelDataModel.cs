/*
 * Serializable description of a model: id, version, name, image scale, texture size, pivot, width
 * and length.
 */
using System;

namespace Game.Data
{
    [Serializable]
    public class ModelDataModel
    {
        public int id;
        public int version;
        public string name;
        public float image_scale;
        public int texture_width;
        public int texture_height;
        public float pivot_x;
        public float pivot_y;
        public float width;
        public float length;
    }
}
