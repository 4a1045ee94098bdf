// A plain stand-in for the Unity engine's built-in components, assets, values and Inspector
// attributes, written from what src/ and the example call. Nothing is drawn, simulated or heard.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Behaviour
	{
	}

	public class Collider : Behaviour
	{
	}

	public class Canvas : Behaviour
	{
	}

	/// <summary>
	/// Camera.main here returns the Camera on the first object tagged MainCamera, active or not and
	/// enabled or not, unlike Unity, which takes the first enabled camera with that tag.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera tagged "MainCamera".
		/// </summary>
		public static Camera main => GameObject.all.FirstOrDefault(go => go.tag == "MainCamera")?.GetComponent<Camera>();
	}

	public class Rigidbody : Component
	{
		public Vector3 angularVelocity;

		/// <summary>
		/// Torque is added straight to angularVelocity, unlike Unity, which applies it through the
		/// physics step, scaled by inertia and time.
		/// </summary>
		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class RenderTexture : Texture
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	/// <summary>
	/// Keeps the Euler angles it was made from, each in 0..360.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles { get; private set; }

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
		}

		private static float Wrap(float angle)
		{
			return (angle % 360f + 360f) % 360f;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class HideInInspectorAttribute : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}
}
