// Stand-in for the rest of the Unity engine API the game calls (UnityEngine): maths, time, input, physics, animation, audio, settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		/// <summary>
		/// A zero vector gives NaN components here, while Unity returns Vector3.zero for a vector
		/// too small to normalize.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / Mathf.Sqrt(Dot(this, this))); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white = new Color(1, 1, 1, 1);
		public static Color red = new Color(1, 0, 0, 1);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Exact float equality here, while Unity's Color == compares within a small epsilon.
		/// </summary>
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return (r + 2 * g + 4 * b + 8 * a).GetHashCode(); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }

		// Without the max, as Unity's integer Range.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static bool escape;
		internal static float mouseX, mouseY;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && escape;
		}

		public static float GetAxis(string axisName)
		{
			// Any other axis name gives 0 here, while Unity throws for an axis not set up in its
			// input settings.
			return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
		}
	}

	public static class Application
	{
		public static bool quit { get; internal set; }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quit = true;
		}
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationState
	{
		public WrapMode wrapMode;
	}

	// Clips are 1 s long: a Once clip stops playing then, a looping one plays until stopped.
	public class Animation : Component
	{
		public WrapMode wrapMode;
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private string playing;
		private float playStart;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		public bool isPlaying
		{
			get
			{
				if (playing == null)
					return false;
				WrapMode mode = this[playing].wrapMode == WrapMode.Default ? wrapMode : this[playing].wrapMode;
				return mode != WrapMode.Once || Time.time - playStart < 1;
			}
		}

		public void Stop()
		{
			playing = null;
		}

		public void CrossFade(string animation)
		{
			playing = animation;
			playStart = Time.time;
		}

		internal override Component CopyTo(GameObject go)
		{
			Animation a = (Animation)base.CopyTo(go);
			a.states = new Dictionary<string, AnimationState>();
			return a;
		}
	}

	public class Camera : Component
	{
		public float fov = 60;

		public static Camera mainCamera
		{
			get
			{
				// Takes the first active object with a camera, while Unity's main camera must also
				// be tagged MainCamera.
				foreach (GameObject go in Engine.objects)
					if (go.activeInHierarchy && go.GetComponent<Camera>())
						return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class Material : Object
	{
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class StaticBatchingUtility
	{
		// Batching only speeds up drawing; there is nothing to draw here.
		public static void Combine(GameObject root)
		{
		}
	}

	// A sphere of radius around its transform's position.
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest enabled collider of an active object that the ray enters.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.objects)
			{
				Collider c = go.GetComponent<Collider>();
				if (!c || !c.enabled || !go.activeInHierarchy)
					continue;
				Vector3 to = c.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction);
				float miss = Vector3.Dot(to, to) - along * along;
				if (miss > c.radius * c.radius)
					continue;
				float enter = along - Mathf.Sqrt(c.radius * c.radius - miss);
				if (enter < 0 || enter >= nearest)
					continue;
				nearest = enter;
				hitInfo.point = ray.origin + ray.direction * enter;
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) { return values.ContainsKey(key) ? (int)values[key] : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue) { return values.ContainsKey(key) ? (float)values[key] : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class AudioClip : Object
	{
	}

	// Playing prints the clip's name.
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("audio: " + clip.name);
		}
	}
}
