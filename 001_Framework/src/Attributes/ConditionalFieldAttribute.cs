using System;

namespace Framework.Attributes
{
    /// <summary>
    /// Editor hint: the field matters only when the named field holds the value (or not, when
    /// inverse).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ConditionalFieldAttribute : Attribute
    {
        public ConditionalFieldAttribute(string field, object value, bool inverse = false)
        {
        }
    }
}
