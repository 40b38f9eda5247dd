// Stand-in for the core of the Unity engine (UnityEngine), which does not run here: objects and
// components, the frame loop that the host calls, coroutines, levels, PlayerPrefs and logging.
// It runs the game's scripts as Unity would, and no further.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// True only while not null and not destroyed, as in <c>if (mySkin)</c>.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Copies the object with copies of its components; the copies Start on the next frame.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in original.components)
				if (!(component is Transform))
					copy.Add((Component)component.MemberwiseClone());
			return copy;
		}

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			var gameObject = obj as GameObject;
			if (gameObject == null)
				return;
			GameObject.live.Remove(gameObject);
			foreach (var component in gameObject.components)
				component.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			live.Add(this);
		}

		public static GameObject Find(string name)
		{
			return live.Find(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return live.Find(o => o.activeSelf && o.tag == tag);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Awake runs at once; what RequireComponent names is added first.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			foreach (RequireComponent required in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null)
					Add((Component)Activator.CreateInstance(required.type));
			return (T)Add(new T());
		}

		internal Component Add(Component component)
		{
			component.gameObject = this;
			var behaviour = component as MonoBehaviour;
			if (behaviour != null)
				behaviour.started = false;
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		/// <summary>
		/// Calls the method on each of the object's scripts that has it, as a coroutine where it
		/// returns IEnumerator.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value);
		}

		internal void Send(string methodName, params object[] args)
		{
			foreach (var component in components.ToArray())
				Engine.Call(component, methodName, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs the routine to its first yield; it stops when this object is destroyed.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Unity's player loop: the host calls Frame once a frame with the frame's seconds.
	/// </summary>
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wake;
			public int frame;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static Collider hovered;
		static int frame;

		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (var behaviour in Behaviours())
				if (!behaviour.started && behaviour)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			RaycastHit hit;
			var under = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider : null;
			if (hovered && hovered != under)
				hovered.gameObject.Send("OnMouseExit");
			hovered = under;
			if (under)
				under.gameObject.Send("OnMouseOver");
			foreach (var behaviour in Behaviours())
				if (behaviour.started && behaviour)
					Call(behaviour, "Update");
			foreach (var routine in routines.ToArray())
				if (!routine.owner || routine.frame < frame && Time.time >= routine.wake)
				{
					routines.Remove(routine);
					if (routine.owner)
						Resume(routine.owner, routine.body);
				}
			GUI.labels.Clear();
			foreach (var behaviour in Behaviours())
				if (behaviour.started && behaviour)
					Call(behaviour, "OnGUI");
			Input.leftButtonPressed = false;
		}

		static List<MonoBehaviour> Behaviours()
		{
			var all = new List<MonoBehaviour>();
			foreach (var gameObject in GameObject.live)
				if (gameObject.activeSelf)
					foreach (var component in gameObject.components)
						if (component is MonoBehaviour)
							all.Add((MonoBehaviour)component);
			return all;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator body)
		{
			if (!body.MoveNext())
				return;
			var wait = body.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, body = body, wake = Time.time + (wait == null ? 0 : wait.seconds), frame = frame });
		}

		internal static void Call(Component target, string method, params object[] args)
		{
			var found = target is MonoBehaviour ? target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (found == null)
				return;
			var routine = found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
			if (routine != null)
				((MonoBehaviour)target).StartCoroutine(routine);
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool isQuitting;

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad; the host builds the level's scene.
		/// </summary>
		public static void LoadLevel(int index)
		{
			foreach (var gameObject in GameObject.live.ToArray())
				if (!gameObject.kept)
					Object.Destroy(gameObject);
			loadedLevel = index;
		}

		public static void Quit()
		{
			isQuitting = true;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	/// <summary>
	/// Kept in memory; a missing key, or one saved as another type, reads as the default.
	/// </summary>
	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, object> all = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return all.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { all[key] = value; }
		public static void SetFloat(string key, float value) { all[key] = value; }
		public static void SetString(string key, string value) { all[key] = value; }
		public static void DeleteAll() { all.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
