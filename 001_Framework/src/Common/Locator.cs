using System;
using System.Collections.Generic;

namespace Framework.Common
{
    public static class Locator
    {
        private static readonly Dictionary<Type, object> _instances = new();
        private static readonly Dictionary<Type, Func<object>> _factories = new();


        /// <summary>
        /// Not lazy: the instance is created now. Lazy: on the first Get.
        /// </summary>
        public static void Register<TI, TImpl>(bool lazy) where TImpl : class, TI, new()
        {
            _instances.Remove(typeof(TI));
            _factories[typeof(TI)] = () => new TImpl();
            if (!lazy)
                Get<TI>();
        }


        public static void Register<T>(T instance)
        {
            _factories.Remove(typeof(T));
            _instances[typeof(T)] = instance;
        }


        /// <summary>
        /// A concrete class never registered is created and registered; Unity objects and
        /// interfaces are not, and give null.
        /// </summary>
        public static T Get<T>()
        {
            var type = typeof(T);
            if (_instances.TryGetValue(type, out var instance))
                return (T)instance;
            if (_factories.TryGetValue(type, out var factory))
                _factories.Remove(type);
            else if (type.IsClass && !type.IsAbstract && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                factory = () => Activator.CreateInstance(type);
            else
                return default;
            instance = factory();
            _instances[type] = instance;
            return (T)instance;
        }


        public static bool Exists<T>()
        {
            return _instances.ContainsKey(typeof(T)) || _factories.ContainsKey(typeof(T));
        }
    }
}
