// Stand-in for the Unity engine: objects, components and behaviours, with Unity's null rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string label;
		internal bool destroyed;

		public virtual string name { get { return label; } set { label = value; } }

		internal virtual bool gone { get { return destroyed; } }

		static bool IsNull(Object o) { return (object)o == null || o.gone; }

		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o) { return base.Equals(o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		/// <summary>
		/// Copies only a GameObject, without its children; Unity also clones child objects and
		/// accepts a component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original, copy = new GameObject(from.name + "(Clone)");
			copy.components.Clear();
			foreach (Component c in from.components) copy.components.Add(c.Clone(copy));
			copy.SetActive(from.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removal casts the target to GameObject at the end of the frame, so a component given
		/// here throws there; Unity can destroy a single component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) { Engine.destroys.Add(new Engine.Timer { target = obj, at = Engine.now + t }); }

		// The active objects and components of that type.
		public static Object[] FindObjectsOfType(Type type) { return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.Prepend<Object>(o)).Where(type.IsInstanceOfType).ToArray(); }

		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public bool isStatic;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public ParticleSystem particleSystem { get { return GetComponent(typeof(ParticleSystem)) as ParticleSystem; } }
		public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }

		public void SetActive(bool value) { active = value; }

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		/// <summary>
		/// Awake is not called here until the engine's next Wake; Unity calls it at once on an
		/// active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Does nothing when no component has the method; Unity by default logs an error for a
		/// missing receiver.
		/// </summary>
		public void SendMessage(string method)
		{
			foreach (Component c in components.ToArray()) Engine.Call(c, method);
		}

		/// <summary>
		/// Matches the whole name only; Unity's Find also reads a slash as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool gone { get { return gameObject.destroyed; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		internal virtual Component Clone(GameObject to)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = to;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Timer { target = this, routine = routine }); }

		public void StartCoroutine(string method) { StartCoroutine((IEnumerator)Engine.Call(this, method)); }

		public void StartCoroutine_Auto(IEnumerator routine) { StartCoroutine(routine); }

		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Timer { target = this, method = method, at = Engine.now + time }); }

		public static void print(object message) { Console.WriteLine(message); }
	}

	public enum Space { World }

	public class Transform : Component
	{
		Vector3 offset;
		Transform up;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		// A child keeps its offset from its parent; the stand-in has no parent scale or rotation.
		public Vector3 position
		{
			get { return up == null ? offset : up.position + offset; }
			set { offset = up == null ? value : value - up.position; }
		}

		public Transform parent
		{
			get { return up; }
			set { Vector3 at = position; up = value; position = at; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.FromToRotation(Vector3.forward, value); }
		}

		public void Rotate(Vector3 eulers, Space relativeTo) { rotation = Quaternion.Euler(eulers) * rotation; }
	}
}
