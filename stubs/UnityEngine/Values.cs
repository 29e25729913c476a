// Stand-in for Unity 4's value types (UnityEngine.dll): vectors, rotation, colour and the enums the
// scripts name, with only the members they use.
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float p_x, float p_y)
		{
			x = p_x;
			y = p_y;
		}

		public static Vector2 zero { get { return new Vector2(0.0F, 0.0F); } }

		public static implicit operator Vector2(Vector3 p_vector)
		{
			return new Vector2(p_vector.x, p_vector.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float p_x, float p_y, float p_z)
		{
			x = p_x;
			y = p_y;
			z = p_z;
		}

		public static Vector3 zero { get { return new Vector3(0.0F, 0.0F, 0.0F); } }

		public static Vector3 operator +(Vector3 p_a, Vector3 p_b)
		{
			return new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z);
		}

		public static Vector3 operator -(Vector3 p_a, Vector3 p_b)
		{
			return new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z);
		}

		/// <summary>
		/// Prints two decimals, while Unity's Vector3 prints one, so a vector reads (1.00, 2.00,
		/// 0.00) here rather than (1.0, 2.0, 0.0).
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float p_r, float p_g, float p_b, float p_a)
		{
			r = p_r;
			g = p_g;
			b = p_b;
			a = p_a;
		}

		public static Color black { get { return new Color(0.0F, 0.0F, 0.0F, 1.0F); } }
		public static Color red { get { return new Color(1.0F, 0.0F, 0.0F, 1.0F); } }
		public static Color grey { get { return new Color(0.5F, 0.5F, 0.5F, 1.0F); } }

		public static Color operator +(Color p_a, Color p_b)
		{
			return new Color(p_a.r + p_b.r, p_a.g + p_b.g, p_a.b + p_b.b, p_a.a + p_b.a);
		}
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum Space
	{
		World,
		Self
	}
}
