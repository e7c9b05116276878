// Stand-in for Unity's UnityEngine: objects, game objects and components, with only the members the
// game's scripts, the other stand-ins and the example call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Uses the type's short name, unlike Unity, which prints the type with its namespace, for
		/// example "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>The object leaves the scene at the end of the frame.</summary>
		public static void Destroy(Object obj) { Host.pendingDestroy.Add(obj); }

		/// <summary>Copies the whole hierarchy to the root; fields that pointed into the original point into the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(go, null, map);
			copy.name = go.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			if (copy.activeSelf && !Host.building) Host.Activate(copy);
			return original is Component ? map[original] : copy;
		}

		static GameObject Clone(GameObject go, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(go.name, parent, false);
			copy.activeSelf = go.activeSelf;
			map[go] = copy;
			map[go.transform] = copy.transform;
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localRotation = go.transform.localRotation;
			foreach (var c in go.components.Skip(1))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in go.transform.children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Copies every instance field declared below Behaviour or Component, private ones too,
		/// unlike Unity, which copies only serialized fields. References into the cloned hierarchy
		/// are remapped to the copies. Each UnityEvent is replaced by a new empty one, so even
		/// listeners set in the Inspector, which Unity keeps, are dropped.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is Events.UnityEvent) v = Activator.CreateInstance(v.GetType());
					f.SetValue(to, v);
				}
		}

		public static Object FindObjectOfType(Type type)
		{
			return Host.LiveComponents(false).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name) : this(name, null, !Host.building) { }

		internal GameObject(string name, Transform parent, bool activate)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			transform.parent = parent;
			if (activate) Host.Activate(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !Host.building) Host.Wake(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			foreach (var child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Host.building || was == activeInHierarchy) return;
			if (value) Host.Activate(this); else Host.Deactivate(this);
		}

		/// <summary>An active object by name, or by a "root/child/..." path.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new[] { '/' }, 2);
			foreach (var root in Host.roots.Where(r => r.activeSelf && r.name == parts[0]))
			{
				Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			if (parts.Length > 1) return null;
			return Host.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToList()) Host.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started, enableCalled;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		internal virtual bool isLive { get { return awoken && gameObject.activeInHierarchy; } }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!awoken || !gameObject.activeInHierarchy || Host.building) return;
				if (value) Host.Enable(this); else Host.Disable(this);
			}
		}

		internal override bool isLive { get { return isEnabled && base.isLive; } }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>The first step runs at once; the rest from the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Host.Step(co);
			return co;
		}

		public void StopAllCoroutines() { Host.coroutines.RemoveAll(co => co.owner == this); }

		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is ignored, unlike Unity, which keeps it in the attribute's componentMenu
		/// property.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	public class HideInInspector : Attribute { }
}
