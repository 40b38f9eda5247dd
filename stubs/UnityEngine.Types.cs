// Stand-in for the rest of the Unity engine (UnityEngine) that the game's scripts call: maths,
// transforms, input and picking, immediate-mode GUI, and plain components for rendering, audio,
// animation and collision that only keep what they are given, so the host can read it. There is
// no physics, rendering or audio engine behind them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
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

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		/// <summary>
		/// Rotates about z, then x, then y, as Unity does.
		/// </summary>
		public static Quaternion Euler(Vector3 euler)
		{
			double h = Math.PI / 360;
			double cx = Math.Cos(euler.x * h), sx = Math.Sin(euler.x * h);
			double cy = Math.Cos(euler.y * h), sy = Math.Sin(euler.y * h);
			double cz = Math.Cos(euler.z * h), sz = Math.Sin(euler.z * h);
			return new Quaternion {
				x = (float)(cy * sx * cz + sy * cx * sz),
				y = (float)(sy * cx * cz - cy * sx * sz),
				z = (float)(cy * cx * sz - sy * sx * cz),
				w = (float)(cy * cx * cz + sy * sx * sz) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		/// <summary>
		/// From min up to but not including max.
		/// </summary>
		public static int Range(int min, int max) { return source.Next(min, max); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		/// <summary>
		/// Turns the position by angle degrees about the axis through point.
		/// </summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			double t = angle * Math.PI / 180, c = Math.Cos(t), s = Math.Sin(t), m = axis.magnitude;
			double kx = axis.x / m, ky = axis.y / m, kz = axis.z / m;
			var v = position - point;
			double along = (kx * v.x + ky * v.y + kz * v.z) * (1 - c);
			position = point + new Vector3(
				(float)(v.x * c + (ky * v.z - kz * v.y) * s + kx * along),
				(float)(v.y * c + (kz * v.x - kx * v.z) * s + ky * along),
				(float)(v.z * c + (kx * v.y - ky * v.x) * s + kz * along));
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	/// <summary>
	/// The host sets the mouse; a press lasts the one frame that follows it.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool leftButtonPressed;

		public static bool GetMouseButtonDown(int button) { return button == 0 && leftButtonPressed; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>
	/// Screen and world units are the same; the camera looks along z.
	/// </summary>
	public class Camera
	{
		public static readonly Camera main = new Camera();

		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position, direction = Vector3.forward }; }
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest collider, a unit box round its transform, under the ray's point.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			foreach (var gameObject in GameObject.live)
			{
				var collider = gameObject.activeSelf ? gameObject.GetComponent<Collider>() : null;
				if (!collider)
					continue;
				var p = collider.transform.position;
				if (Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f
					&& (!hitInfo.collider || p.z < hitInfo.transform.position.z))
					hitInfo.collider = collider;
			}
			return hitInfo.collider;
		}
	}

	public class Collider : Component
	{
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
	}

	public static class Screen
	{
		public static int height = 768;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle[] customStyles = { new GUIStyle() };
	}

	/// <summary>
	/// Records each label drawn in the frame, for the host to read.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static readonly List<string> labels = new List<string>();

		public static void Label(Rect position, string text) { labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() { played.Add(clip); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationClip : Object
	{
	}

	public class Animation : Behaviour
	{
		string playing;

		public void Play(string animation, PlayMode mode) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}
}
