// Stand-in for the Unity engine, which these machines lack: objects, components and behaviours,
// written from what the game's scripts call. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Objects, components and behaviours: destroyed objects compare equal to null, as in Unity.
	/// Instantiate works only on a GameObject and throws InvalidCastException for a Component,
	/// which Unity accepts.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var clone = Engine.Clone((GameObject)original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add((obj, Time.time + t)); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Collider collider { get { return owner.collider; } }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: changing it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
		public static void print(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		public bool activeSelf = true;
		public string tag = "Untagged";

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			if (withTransform) AddComponent(typeof(Transform));
			Engine.scene.Add(this);
		}
		public GameObject(string name) : this(name, true) { }

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			// Unlike Unity, a name containing "/" is not treated as a hierarchy path.
			foreach (var go in Engine.scene) if (go.name == name && !go.destroyed && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.FindAll(go => go.tag == tag && !go.destroyed && go.activeInHierarchy).ToArray();
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.owner = this;
			components.Add(component);
			return component;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(string type) { Alive(); return components.Find(c => c.GetType().Name == type); }
		public Component GetComponent(Type type) { Alive(); return components.Find(c => type.IsInstanceOfType(c)); }
		void Alive() { if (destroyed) throw new MissingReferenceException(name + " is destroyed"); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

		/// <summary>
		/// Sets only the flag; no OnEnable or OnDisable is sent as in Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, methodName, value);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Vector3 position0;
		Quaternion rotation0 = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parent0;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return position0; } set { position0 = value; } }
		public Quaternion localRotation { get { return rotation0; } set { rotation0 = Quaternion.Normalize(value); } }
		internal Vector3 lossyScale
		{
			get { var s = parent0 == null ? new Vector3(1, 1, 1) : parent0.lossyScale; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); }
		}
		public Vector3 position
		{
			get
			{
				if (parent0 == null) return position0;
				var s = parent0.lossyScale;
				return parent0.position + parent0.rotation * new Vector3(s.x * position0.x, s.y * position0.y, s.z * position0.z);
			}
			set
			{
				if (parent0 == null) { position0 = value; return; }
				var s = parent0.lossyScale;
				var v = Quaternion.Inverse(parent0.rotation) * (value - parent0.position);
				position0 = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get { return parent0 == null ? rotation0 : parent0.rotation * rotation0; }
			set { rotation0 = Quaternion.Normalize(parent0 == null ? value : Quaternion.Inverse(parent0.rotation) * value); }
		}
		public Transform parent
		{
			get { return parent0; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parent0 != null) parent0.children.Remove(this);
				parent0 = value;
				if (value != null)
				{
					value.children.Add(this);
					if (value.gameObject.asset) Engine.MakePrefab(gameObject);
				}
				position = p;
				rotation = r;
			}
		}
		internal void Detach() { parent0 = null; }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Vector3 target)
		{
			var f = (target - position).normalized;
			if (f == Vector3.zero) return;
			rotation = Quaternion.LookRotation(f);
		}
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}
}
