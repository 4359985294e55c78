// Stand-in for Unity's value types and attributes (UnityEngine): Vector3, Rect, Mathf and the
// attributes that the app's scripts carry.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Rect : IEquatable<Rect>
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Equals(Rect other) => x == other.x && y == other.y && width == other.width && height == other.height;
		public override bool Equals(object other) => other is Rect rect && Equals(rect);
		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
		public static bool operator ==(Rect a, Rect b) => a.Equals(b);
		public static bool operator !=(Rect a, Rect b) => !a.Equals(b);
		public override string ToString() => $"(x:{x:0.00}, y:{y:0.00}, width:{width:0.00}, height:{height:0.00})";
	}

	public static class Mathf
	{
		public static float Round(float f) => (float)Math.Round(f);
	}

	public class SerializeField : Attribute {}

	public class ExecuteInEditMode : Attribute {}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) {}
	}

	/// <summary>
	/// Unity adds the required component when a script that carries this attribute is added to an
	/// object. This stub ignores the type it is given.
	/// </summary>
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) {}
	}
}
