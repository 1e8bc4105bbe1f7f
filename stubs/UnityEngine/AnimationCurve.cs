// Stand-in for Unity's AnimationCurve (UnityEngine): Hermite keys, clamped outside them (wrap modes are kept, not applied).
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] private Keyframe[] _keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			_keys = (Keyframe[])keys.Clone();
		}

		[field: SerializeField] public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
		[field: SerializeField] public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

		public Keyframe[] keys
		{
			get => (Keyframe[])_keys.Clone();
			set => _keys = (Keyframe[])value.Clone();
		}

		public int length => _keys.Length;

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
			new(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

		public float Evaluate(float time)
		{
			if (_keys.Length == 0)
				return 0;
			float start = _keys[0].time, end = _keys[^1].time;
			// Unity would loop or ping-pong past the end keys here when a wrap mode asks for it.
			if (time <= start)
				return _keys[0].value;
			if (time >= end)
				return _keys[^1].value;
			var i = 1;
			while (_keys[i].time < time)
				i++;
			Keyframe a = _keys[i - 1], b = _keys[i];
			float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (3 * s2 - 2 * s3) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}
}
