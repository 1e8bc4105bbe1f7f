/*
 * Null-tolerant helpers for disposing, calling and destroying, plus component lookup-or-add and
 * wrap-around list indexing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Framework.Extensions
{
    public static class CommonExtensions
    {
        public static void SafeDispose(this IDisposable disposable)
        {
            disposable?.Dispose();
        }


        public static void SafeCall(this Action action)
        {
            action?.Invoke();
        }


        /// <summary>
        /// A component takes its whole game object with it.
        /// </summary>
        public static void SafeDestroy(this Object obj)
        {
            // Unity's overloaded != also catches components already destroyed, not just null
            // references.
            if (obj is Component component && component != null)
                Object.Destroy(component.gameObject);
            else if (obj != null)
                Object.Destroy(obj);
        }


        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            // Uses Unity's != rather than ??, which would not treat a destroyed or missing
            // component as null.
            return component != null ? component : gameObject.AddComponent<T>();
        }


        public static T GetOrAddComponent<T>(this Component component) where T : Component
        {
            return component.gameObject.GetOrAddComponent<T>();
        }


        public static T GetNextOrLoop<T>(this IList<T> list, int index)
        {
            // With 3 items, index 2 gives item 0; an empty list throws on the modulo by zero.
            return list[(index + 1) % list.Count];
        }


        public static T GetPreviousOrLoop<T>(this IList<T> list, int index)
        {
            // Adding Count first keeps the index non-negative: index 0 of 3 gives (0 - 1 + 3) % 3
            // = 2.
            return list[(index - 1 + list.Count) % list.Count];
        }
    }
}
