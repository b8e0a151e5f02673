// Stand-in for the Unity engine's object model and frame loop (UnityEngine): objects, components, the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		// Copies a GameObject with its components and children; the copy is active.
		public static Object Instantiate(Object original)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			// The copy is always made active in this stub, unlike Unity, whose Instantiate keeps
			// the original's active state.
			copy.SetActive(true);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Destruction happens at once here, unlike Unity, which destroys the object at the end
			// of the current frame.
			obj.Remove();
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		internal virtual void Remove()
		{
			destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { activeSelf = value; } }

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public void SetActiveRecursively(bool value)
		{
			activeSelf = value;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(value);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Inactive children are searched too in this stub, unlike Unity, whose default call
			// skips inactive objects.
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found) where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					found.Add((T)c);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			// No Awake or OnEnable runs here, unlike Unity, which calls Awake as the component is
			// added.
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Calls methodName, public or private, on every component that has it, as Unity does.
		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no component has is silently ignored here, unlike Unity, which by
			// default logs an error.
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is
			// not defined.
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal GameObject Copy(Transform parent)
		{
			// The copy keeps the original's name, unlike Unity, which appends (Clone) to it.
			GameObject go = new GameObject(name);
			go.tag = tag;
			go.activeSelf = activeSelf;
			go.transform.position = transform.position;
			go.transform.eulerAngles = transform.eulerAngles;
			go.transform.parent = parent;
			foreach (Component c in components)
				go.components.Add(c.CopyTo(go));
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Copy(go.transform);
			return go;
		}

		internal override void Remove()
		{
			base.Remove();
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Remove();
			transform.parent = null;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal virtual Component CopyTo(GameObject go)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}

		internal override void Remove()
		{
			base.Remove();
			gameObject.components.Remove(this);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { time = Time.time + time, target = this, method = methodName });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		internal override Component CopyTo(GameObject go)
		{
			MonoBehaviour b = (MonoBehaviour)base.CopyTo(go);
			b.started = false;
			return b;
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is stored as given and never combined with the parent's, unlike Unity, where
		/// position is in world space.
		/// </summary>
		public Vector3 position;
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Pitch (x, down positive) and yaw (y) in degrees.
		public Vector3 forward
		{
			get
			{
				float pitch = eulerAngles.x * Mathf.Deg2Rad, yaw = eulerAngles.y * Mathf.Deg2Rad;
				return new Vector3(Mathf.Sin(yaw) * Mathf.Cos(pitch), -Mathf.Sin(pitch), Mathf.Cos(yaw) * Mathf.Cos(pitch));
			}
		}
	}

	/// <summary>
	/// The host's side of the engine: runs frames, sets the next frame's input and clears the scene.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal class Invocation { public float time; public MonoBehaviour target; public string method; }
		internal static List<Invocation> invokes = new List<Invocation>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static double now;

		public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }

		public static void Clear()
		{
			objects.Clear();
			invokes.Clear();
			Time.time = (float)(now = 0);
			Application.quit = false;
			SetInput(false, 0, 0);
		}

		public static void SetInput(bool escape, float dragX, float dragY)
		{
			Input.escape = escape;
			Input.mouseX = dragX;
			Input.mouseY = dragY;
		}

		// Starts the behaviours of active objects not started yet, updates the active ones, runs due
		// Invokes, advances the time and forgets the frame's input.
		public static void RunFrame(float seconds)
		{
			GameObject[] scene = objects.ToArray();
			foreach (string step in new string[] { "Start", "Update" })
				foreach (GameObject go in scene)
					foreach (Component c in go.components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b && go.activeInHierarchy && b.started == (step == "Update"))
						{
							b.started = true;
							Call(b, step, null);
						}
					}
			foreach (Invocation invoke in invokes.ToArray())
				if (invoke.time <= Time.time && invokes.Remove(invoke) && invoke.target)
					Call(invoke.target, invoke.method, null);
			Time.time = (float)(now += seconds);
			SetInput(false, 0, 0);
		}

		internal static void Call(object target, string method, object value)
		{
			string key = target.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				foreach (MethodInfo candidate in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (candidate.Name == method && candidate.GetParameters().Length <= 1)
						m = candidate;
				methods[key] = m;
			}
			if (m != null)
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
		}
	}
}
