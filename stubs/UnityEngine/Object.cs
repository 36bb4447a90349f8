// Stand-in for the Unity engine, not Unity's code: objects, components and their messages, with
// only the members the game and its host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object compares equal to null, as in Unity; Equals stays identity.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object {
			return Instantiate(original, null);
		}

		/// <summary>
		/// Copies the object with its children and components; references into the copied hierarchy
		/// point at the copies, others stay shared.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copies = new Dictionary<Object, Object>();
			var copy = Copy(source, copies);
			foreach (var component in copies.Values.OfType<Component>()) {
				Relink(component, copies);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.SetParent(parent);
			return (T)copies[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> copies) {
			var copy = (GameObject)source.MemberwiseClone();
			copies[source] = copy;
			copy.components = source.components.Select(c => c.CopyTo(copy, copies)).ToList();
			copy.transform.children = new List<Transform>();
			copy.transform.Attach(null);
			foreach (var child in source.transform.children) {
				Copy(child.gameObject, copies).transform.Attach(copy.transform);
			}
			Engine.objects.Add(copy);
			return copy;
		}

		static void Relink(Component component, Dictionary<Object, Object> copies) {
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var type = component.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (var field in type.GetFields(flags)) {
					if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var copy)) {
						field.SetValue(component, copy);
					}
				}
			}
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.destroyQueue.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool _active = true;

		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name, params Type[] components) {
			this.name = name;
			Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Deactivation sends no OnDisable here, unlike Unity; behaviours just stop getting Update.
		/// </summary>
		public void SetActive(bool value) {
			_active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component {
			var component = Activator.CreateInstance<T>();
			Add(component);
			Engine.Refresh(this);
			return component;
		}

		void Add(Component component) {
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal Component CopyTo(GameObject owner, Dictionary<Object, Object> copies) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copies[this] = copy;
			if (copy is Behaviour behaviour) {
				behaviour.awake = behaviour.started = behaviour.live = false;
			}
			return copy;
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// The object and its children, active objects only.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			return Engine.Tree(gameObject).Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName) {
			Engine.Send(gameObject, methodName);
		}

		public void SendMessage(string methodName, object value) {
			Engine.Send(gameObject, methodName, value);
		}
	}

	public class Behaviour : Component
	{
		static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
		bool _enabled = true;
		internal bool awake, started, live;

		public bool enabled { get { return _enabled; } set { _enabled = value; Refresh(); } }

		/// <summary>
		/// Sends Awake the first time the object is active, and OnEnable each time it becomes active
		/// and enabled.
		/// </summary>
		internal void Refresh() {
			bool active = !destroyed && gameObject.activeInHierarchy;
			if (active && !awake) {
				awake = true;
				Call("Awake");
			}
			if (!active || !_enabled) {
				live = false;
			} else if (!live) {
				live = true;
				Call("OnEnable");
			}
		}

		/// <summary>
		/// Calls a message by name, public or private, as Unity does; an exception is logged and the
		/// frame goes on.
		/// </summary>
		internal void Call(string methodName, params object[] args) {
			var key = (GetType(), methodName);
			if (!Methods.TryGetValue(key, out var method)) {
				Methods[key] = method = Find(GetType(), methodName);
			}
			try {
				method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		static MethodInfo Find(Type type, string methodName) {
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (; type != null; type = type.BaseType) {
				var method = type.GetMethod(methodName, flags);
				if (method != null) {
					return method;
				}
			}
			return null;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Calls the method by name after the given seconds; dropped when the object is destroyed.
		/// </summary>
		public void Invoke(string methodName, float time) {
			Engine.Schedule(this, methodName, time);
		}

		/// <summary>
		/// Writes to standard error here; Unity logs the message through Debug.Log.
		/// </summary>
		public static void print(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// No Awake or OnEnable is sent to the new asset here, unlike Unity.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject {
			return Activator.CreateInstance<T>();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped here; Unity's RangeAttribute keeps them as its min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) {}
	}

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) {}
	}
}
