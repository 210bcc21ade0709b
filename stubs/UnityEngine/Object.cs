// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Components live on GameObjects; the life cycle (Awake, OnEnable, OnDisable) follows activation, see Engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A behaviour on an object active in the hierarchy.
		public static Object FindObjectOfType(Type type)
		{
			return Engine.allObjects().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		/// <summary>
		/// Acts at once, unlike Unity, which destroys the object at the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) {
				go.destroyed = true;
				go.SetActive(false);
				go.transform.parent = null;
				Engine.roots.Remove(go);
				return;
			}
			Component c = (Component)obj;
			c.gameObject.components.Remove(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				mb.destroyed = true;
				Engine.sync(mb);
			}
		}

		// One scene only: nothing to keep across loads.
		public static void DontDestroyOnLoad(Object obj) { }

		// Copies the object with its children and components; references inside the copy point at the copy.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = Engine.cloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
				Engine.copyFields(pair.Key, pair.Value, map);
			copy.SetActive(source.activeSelf);
			return (Object)map[original];
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		private bool active = true;

		/// <summary>
		/// A plain field that takes any string, unlike Unity, where assigning a tag that is not
		/// defined throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			attach(new Transform());
			Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.refresh(this);
		}

		internal Component attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.clearArrays(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = attach((Component)Activator.CreateInstance(type, true));
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) Engine.sync(mb);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		// Calls the named method, public or not, on every behaviour of the object.
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				Engine.call(mb, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				if (this is MonoBehaviour) Engine.sync((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live, destroyed;
	}
}
