// Stand-in for the UnityEngine game engine: the value types, enums and attributes that the game's
// scripts use, with only the members they call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public static readonly Vector2 zero = new Vector2(0, 0);
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin
		{
			get { return x; }
		}

		public float yMin
		{
			get { return y; }
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	/// <summary>
	/// Holds only the rotation that GUIUtility.RotateAroundPivot adds, so a drawn texture shows its
	/// angle.
	/// </summary>
	public struct Matrix4x4
	{
		internal float angle;
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Ended
	}

	public enum KeyCode
	{
		Escape,
		LeftArrow,
		RightArrow,
		UpArrow,
		DownArrow
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		WindowsEditor,
		Android,
		IPhonePlayer
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
