// Part of the stand-in for the Unity engine: Random, a seedable xorshift128 generator with Unity's ranges.
using System;

namespace UnityEngine
{
	public static class Random
	{
		// The generator state; the same seed always gives the same sequence.
		public struct State
		{
			internal uint s0, s1, s2, s3;
		}

		static State s_state = MakeState((int)DateTime.Now.Ticks);

		static State MakeState(int seed)
		{
			// Spread the seed over the four words the way a Mersenne-style initialiser does.
			var st = new State();
			uint s = (uint)seed;
			st.s0 = s;
			st.s1 = s = 1812433253u * (s ^ (s >> 30)) + 1;
			st.s2 = s = 1812433253u * (s ^ (s >> 30)) + 2;
			st.s3 = 1812433253u * (s ^ (s >> 30)) + 3;
			if ((st.s0 | st.s1 | st.s2 | st.s3) == 0) st.s0 = 1;
			return st;
		}

		static uint NextUInt()
		{
			uint t = s_state.s0 ^ (s_state.s0 << 11);
			s_state.s0 = s_state.s1;
			s_state.s1 = s_state.s2;
			s_state.s2 = s_state.s3;
			s_state.s3 = s_state.s3 ^ (s_state.s3 >> 19) ^ t ^ (t >> 8);
			return s_state.s3;
		}

		public static void InitState(int seed) { s_state = MakeState(seed); s_seed = seed; }
		static int s_seed;
		// The old seed property: setting it restarts the sequence.
		public static int seed { get { return s_seed; } set { InitState(value); } }
		public static State state { get { return s_state; } set { s_state = value; } }

		// A float in [0, 1], both ends included.
		public static float value { get { return (NextUInt() & 0x7FFFFF) / (float)0x7FFFFF; } }

		// A float in [min, max], both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// An int in [min, max): max is excluded. min == max gives min; min > max gives (max, min].
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max)
			{
				uint span = (uint)(max - min);
				return min + (int)(NextUInt() % span);
			}
			uint back = (uint)(min - max);
			return min - (int)(NextUInt() % back);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = value * 2f * Mathf.PI;
				float r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}
		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float a = value * 2f * Mathf.PI;
				float r = Mathf.Sqrt(1f - z * z);
				return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z);
			}
		}
		public static Quaternion rotation
		{
			get
			{
				// A uniformly distributed unit quaternion (Shoemake's method).
				float u1 = value, u2 = value * 2f * Mathf.PI, u3 = value * 2f * Mathf.PI;
				float a = Mathf.Sqrt(1f - u1), b = Mathf.Sqrt(u1);
				return new Quaternion(a * Mathf.Sin(u2), a * Mathf.Cos(u2), b * Mathf.Sin(u3), b * Mathf.Cos(u3));
			}
		}
	}
}
