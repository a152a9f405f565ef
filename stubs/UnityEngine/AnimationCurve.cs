// Stand-in for the Unity engine (UnityEngine): AnimationCurve and Keyframe, evaluated for real (cubic
// Hermite between keys, clamped outside them).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		float m_Time, m_Value, m_InTangent, m_OutTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = inTangent;
			m_OutTangent = outTangent;
		}

		/// <summary>
		/// Read-only here, while Unity's Keyframe also lets time, value and both tangents be set.
		/// </summary>
		public float time { get { return m_Time; } }
		public float value { get { return m_Value; } }
		public float inTangent { get { return m_InTangent; } }
		public float outTangent { get { return m_OutTangent; } }
	}

	public class AnimationCurve
	{
		readonly List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys)
		{
			foreach (Keyframe k in keys)
				AddKey(k);
		}

		public AnimationCurve() { }

		public Keyframe this[int index] { get { return m_Keys[index]; } }

		// index of the new key, -1 when a key already stands at that time
		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
			if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
			m_Keys.Insert(i, key);
			return i;
		}

		public float Evaluate(float time)
		{
			if (m_Keys.Count == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			Keyframe last = m_Keys[m_Keys.Count - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float dt = b.time - a.time;
			float t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
				+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}
	}
}
