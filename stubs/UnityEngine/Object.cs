// Stand-in for the Unity engine: objects, components, messages and coroutines, as the scripts and the host call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object o) {
			// Only sets a flag here; a destroyed component stays findable by GetComponent, unlike
			// Unity, which removes it.
			o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.kept = true;
		}
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new List<GameObject>();
		public string name;
		public Transform transform = new Transform();
		public bool kept;
		List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component AddComponent(string className) {
			Type type = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				type = type ?? a.GetType(className) ?? a.GetType("UnityEngine." + className);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			c.Call("Awake");
			return c;
		}

		public void SendMessage(string message, params object[] args) {
			foreach (Component c in components.ToArray()) c.Call(message, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Camera camera => (Camera)GetComponent(typeof(Camera));
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal void Call(string message, params object[] args) {
			// Finds public methods only in this stub, unlike Unity's SendMessage, which also
			// reaches private ones.
			MethodInfo method = GetType().GetMethod(message);
			if (method != null) method.Invoke(this, args);
		}
	}

	public class MonoBehaviour : Component {
		List<IEnumerator> coroutines = new List<IEnumerator>();

		public void StartCoroutine(string methodName) {
			IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName).Invoke(this, null);
			if (routine.MoveNext()) coroutines.Add(routine);
		}

		public void RunCoroutines() {
			foreach (IEnumerator routine in coroutines.ToArray()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				if (wait != null && Time.time < wait.until) continue;
				if (!routine.MoveNext()) coroutines.Remove(routine);
			}
		}
	}

	public class WaitForSeconds {
		internal float until;

		public WaitForSeconds(float seconds) {
			until = Time.time + seconds;
		}
	}

	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored here, unlike Unity, which adds the required component.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
