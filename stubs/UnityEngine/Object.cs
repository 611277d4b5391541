// A stand-in of the Unity engine: objects, components and behaviours, with only the members
// the game's scripts call and the few a host needs to build a scene in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) {
			return o != null;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeSelf && component is MonoBehaviour behaviour)
				behaviour.Send("OnEnable");
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Its own components of that type first, then those of its active children.</summary>
		public Component[] GetComponentsInChildren(Type type) {
			return components.Where(type.IsInstanceOfType)
				.Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.GetComponentsInChildren(type)))
				.ToArray();
		}

		public void SetActive(bool value) {
			if (activeSelf == value)
				return;
			activeSelf = value;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
				if (value)
					behaviour.Send("OnEnable");
				else
					behaviour.routines.Clear();
			}
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		/// <summary>Calls the named method, public or private, on each behaviour that has it.</summary>
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Send(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal readonly List<Routine> routines = new List<Routine>();

		/// <summary>Runs the coroutine's first step at once; Engine.Step resumes the rest.</summary>
		public void StartCoroutine(string methodName) {
			Resume(new Routine { steps = (IEnumerator) Send(methodName) });
		}

		internal void Resume(Routine routine) {
			if (!routine.steps.MoveNext())
				return;
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.frame = Engine.frame;
			routine.wait = wait == null ? 0 : wait.seconds;
			routines.Add(routine);
		}

		internal object Send(string methodName, params object[] args) {
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			return method == null ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	internal class Routine {
		public IEnumerator steps;
		public int frame;
		public float wait;
	}

	public class Transform : Component {
		private Quaternion rot = Quaternion.identity;
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>A world position: the host sets each object's, children included.</summary>
		public Vector3 position { get; set; }

		public Quaternion rotation {
			get { return rot; }
			set { rot = value.normalized; }
		}

		public Vector3 eulerAngles { get { return rot.eulerAngles; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform = value;
				value.children.Add(this);
			}
		}

		/// <summary>Finds a child by name, or a descendant by a path such as "a/b".</summary>
		public Transform Find(string path) {
			Transform found = this;
			foreach (string part in path.Split('/')) {
				found = found.children.FirstOrDefault(c => c.name == part);
				if (found == null)
					return null;
			}
			return found;
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rot * direction;
		}

		/// <summary>Turns about its own axes; Space.Self is the only space the scripts use.</summary>
		public void Rotate(Vector3 eulers, Space relativeTo) {
			rotation = rot * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		/// <summary>Turns the forward axis toward the point, keeping the world's up.</summary>
		public void LookAt(Vector3 worldPosition) {
			Vector3 to = worldPosition - position;
			float length = to.magnitude;
			if (length == 0)
				return;
			rotation = Quaternion.Euler((float) (Math.Asin(-to.y / length) * Mathf.Rad2Deg), (float) (Math.Atan2(to.x, to.z) * Mathf.Rad2Deg), 0);
		}
	}
}
