using System;

namespace Framework.Mvvm
{
    /// <summary>
    /// The value types an Observer field may be bound to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ObservesAttribute : Attribute
    {
        public ObservesAttribute(params Type[] types)
        {
        }
    }
}
