// Stand-in for the Unity engine: Random, a seedable pseudo-random source.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static int s_seed = Environment.TickCount;
		private static System.Random s_rng = new System.Random(s_seed);

		// Setting the seed restarts the sequence, so runs can be repeated (as Unity 4's Random.seed).
		public static int seed
		{
			get { return s_seed; }
			set { s_seed = value; s_rng = new System.Random(value); }
		}

		// min inclusive, max exclusive; with min > max the range is (max, min], as Unity.
		public static int Range(int min, int max)
		{
			if (min < max) return min + s_rng.Next(max - min);
			if (min > max) return min - s_rng.Next(min - max);
			return min;
		}

		// Both ends inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * Value();
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = Value() * 2.0 * Math.PI;
				float r = (float)Math.Sqrt(Value());
				return new Vector2(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle));
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Value() * 2f - 1f;
				double angle = Value() * 2.0 * Math.PI;
				float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
				return new Vector3(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), z);
			}
		}

		private static float Value()
		{
			return s_rng.Next(0x1000001) / (float)0x1000000;
		}
	}
}
