// Stand-in for Unity's player loop (UnityEngine): the scene and its frames, run by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

namespace UnityEngine
{
	public static class Host
	{
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static readonly List<GameObject> _roots = new();
		internal static readonly List<Coroutine> _coroutines = new();
		internal static readonly List<UnityWebRequestAsyncOperation> _requests = new();
		internal static int _frame;
		private static readonly Dictionary<(Type, string), MethodInfo> _messages = new();

		public static void Frame(float deltaTime = 0.1f)
		{
			_frame++;
			// smoothDeltaTime equals deltaTime here; Unity smooths it over frames.
			Time.deltaTime = Time.smoothDeltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var request in _requests.ToArray())
				if (request.Poll())
					_requests.Remove(request);
			var behaviours = Behaviours();
			foreach (var b in behaviours)
				if (b._running && !b._started)
				{
					b._started = true;
					Send(b, "Start");
				}
			foreach (var b in behaviours)
				if (b._running && b._started)
					Send(b, "Update");
			foreach (var c in _coroutines.ToArray())
				if (_coroutines.Contains(c) && c.Step())
					_coroutines.Remove(c);
			foreach (var b in behaviours)
				if (b._running && b._started)
					Send(b, "LateUpdate");
			Input.EndFrame();
		}

		public static void Quit()
		{
			foreach (var b in Behaviours())
				Send(b, "OnApplicationQuit");
		}

		public static void Reset()
		{
			foreach (var root in _roots.ToArray())
				Object.Destroy(root);
			_roots.Clear();
			_coroutines.Clear();
			_requests.Clear();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Resources.Reset();
			EventSystem.current = null;
			Time.time = Time.deltaTime = Time.smoothDeltaTime = 0;
			Screen.height = 1080;
		}

		public static void SetField(object target, string name, object value)
		{
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var field = t.GetField(name, Declared);
				if (field == null)
					continue;
				field.SetValue(target, value is IConvertible && field.FieldType.IsPrimitive ? Convert.ChangeType(value, field.FieldType) : value);
				return;
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		internal static List<GameObject> Scene() => _roots.ToArray().Aggregate(new List<GameObject>(), (all, root) => root.Walk(all));

		private static List<MonoBehaviour> Behaviours() => Scene().SelectMany(g => g._components).OfType<MonoBehaviour>().ToList();

		internal static void Send(MonoBehaviour target, string message)
		{
			var type = target.GetType();
			if (!_messages.TryGetValue((type, message), out var method))
			{
				for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, Declared, Type.EmptyTypes);
				_messages[(type, message)] = method;
			}
			try
			{
				// A Start returning IEnumerator is built but never run, where Unity runs it as a
				// coroutine.
				method?.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}
}
