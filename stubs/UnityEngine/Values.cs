// A stand-in of the Unity engine for running the game here: vectors, colours and maths.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1.0f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) {
			return mask.value;
		}

		public static implicit operator LayerMask(int value) {
			return new LayerMask { value = value };
		}
	}

	public static class Mathf {
		public static float Floor(float f) {
			return (float)System.Math.Floor(f);
		}

		public static int FloorToInt(float f) {
			return (int)System.Math.Floor(f);
		}

		public static int RoundToInt(float f) {
			return (int)System.Math.Round(f);
		}

		public static int Min(int a, int b) {
			return System.Math.Min(a, b);
		}

		public static int Max(int a, int b) {
			return System.Math.Max(a, b);
		}
	}

	public static class Random {
		private static System.Random rnd = new System.Random();

		public static float value { get { return (float)rnd.NextDouble(); } }

		/// <summary>
		/// Seeds System.Random, so a seed gives different numbers than the same seed does in Unity.
		/// </summary>
		public static void InitState(int seed) {
			rnd = new System.Random(seed);
		}

		// The upper bound is excluded.
		public static int Range(int min, int max) {
			return rnd.Next(min, max);
		}

		/// <summary>
		/// max is never returned, since NextDouble stays below 1; Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)rnd.NextDouble() * (max - min);
		}
	}
}
