// Stands in for UnityEngine's object model: Object, Component, Behaviour, MonoBehaviour, GameObject, Transform, TextMesh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objName;

		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objName; }
		internal virtual void SetName(string value) { objName = value; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component comp = original as Component;
			GameObject from = comp != null ? comp.gameObject : original as GameObject;
			if (from == null) return null;
			GameObject go = new GameObject(from.name + "(Clone)");
			go.transform.local = position;
			// Only fresh components of the same types are added, so field values and child objects
			// are not copied and the rotation is ignored; Unity's Instantiate clones all of these.
			foreach (Component c in from.components.Skip(1).ToArray()) go.AddComponent(c.GetType());
			return comp != null ? (Object)go.GetComponent(comp.GetType()) : go;
		}

		/// <summary>
		/// This is plain reference equality; Unity also treats a destroyed object as equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !ReferenceEquals(a, b); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		internal override string GetName() { return owner.name; }
		internal override void SetName(string value) { owner.name = value; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.stack.Push(routine);
			c.Step();
			if (!c.done) Engine.routines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}

	public sealed class GameObject : Object
	{
		string goName;
		bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			Engine.objects.Add(this);
			Attach(new Transform());
			this.name = name;
		}

		public Transform transform { get { return (Transform)components[0]; } }

		// The object of that name the scene held, or a blank one made on first lookup.
		public static GameObject Find(string name) { return Engine.Find(name); }

		internal override string GetName() { return goName; }
		internal override void SetName(string value)
		{
			string old = goName;
			goName = value;
			Engine.Rename(this, old);
		}

		internal bool activeInHierarchy {
			get { return active && (transform.up == null || transform.up.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// No OnEnable or OnDisable runs here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		internal Component Existing(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		// The scene held every component the code asks for: a missing one is added.
		public Component GetComponent(Type type) { return Existing(type) ?? AddComponent(type); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (typeof(OTObject).IsAssignableFrom(type) && type.IsAssignableFrom(typeof(OTAnimatingSprite))) type = typeof(OTAnimatingSprite);
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform)) return null;
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
			Engine.Fill(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			return c;
		}
	}

	public class Transform : Component
	{
		internal Vector3 local;
		internal Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Parent rotation and scale are ignored: the world position is the parent's position
			// plus the local offset, where Unity applies both.
			get { return up == null ? local : Add(up.position, local, 1); }
			set { local = up == null ? value : Add(value, up.position, -1); }
		}

		static Vector3 Add(Vector3 a, Vector3 b, float k) { return new Vector3(a.x + k * b.x, a.y + k * b.y, a.z + k * b.z); }

		// Unity keeps the world position when the parent changes.
		public Transform parent {
			get { return up; }
			set {
				Vector3 world = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = world;
			}
		}

		// A child the scene held: the one of that name, or a blank one made on first lookup.
		public Transform Find(string name)
		{
			// Unity returns null for a missing child.
			Transform t = children.LastOrDefault(c => c.name == name);
			if (t == null) {
				t = new GameObject(name).transform;
				t.up = this;
				children.Add(t);
			}
			return t;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color;
		public float characterSize = 1;
		public TextAnchor anchor;
	}
}
