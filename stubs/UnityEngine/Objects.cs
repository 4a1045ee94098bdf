// A plain stand-in for the Unity engine's objects, components, messages, frames and coroutines,
// written from what src/ and the example call. It is not Unity: the host drives it with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Component component in go.components.ToArray())
					Destroy(component);
				GameObject.all.Remove(go);
			}
			else if (obj is Component component && component.gameObject.components.Remove(component))
			{
				(component as MonoBehaviour)?.Call("OnDestroy");
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.Prepend<Object>(go)).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(go => go.name == name);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Awake runs as soon as the component is added.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the method of that name, public or not, on each MonoBehaviour of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				behaviour.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>(false).FirstOrDefault();
		}

		/// <summary>
		/// Walks the Transform hierarchy, this object first.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.SelfAndBelow().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
		}
	}

	/// <summary>
	/// Position and rotation are kept as they are set; a parent does not move its children.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		internal IEnumerable<Transform> SelfAndBelow()
		{
			return children.SelectMany(child => child.SelfAndBelow()).Prepend(this);
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs the routine to its first yield; Engine.Frame resumes it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add(new Engine.Coroutine { routine = routine });
		}

		internal void Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The stand-in's own entry, for the host: one call a frame, and a clear scene for a fresh start.
	/// </summary>
	public static class Engine
	{
		internal class Coroutine
		{
			public IEnumerator routine;
			public float waited;
		}

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Runs Start once on each enabled MonoBehaviour of the active objects, those added meanwhile too,
		/// then Update, then resumes the coroutines and moves each playing video on by one frame.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			MonoBehaviour waiting;
			while ((waiting = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.enabled && !b.started)) != null)
			{
				waiting.started = true;
				waiting.Call("Start");
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled))
				behaviour.Call("Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.routine.Current is WaitForSeconds wait && (coroutine.waited += seconds) < wait.seconds)
					continue;
				coroutine.waited = 0;
				if (coroutine.routine.MoveNext() == false)
					coroutines.Remove(coroutine);
			}
			foreach (Video.VideoPlayer player in Object.FindObjectsOfType<Video.VideoPlayer>().Where(p => p.enabled))
				player.NextFrame();
		}

		/// <summary>
		/// Destroys every object, so that OnDestroy runs, and resets the device to its first state.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				Object.Destroy(go);
			coroutines.Clear();
			Input.axes.Clear();
			Screen.current = ScreenOrientation.Portrait;
		}
	}
}
