// Stand-in for the Unity engine (UnityEngine): objects, GameObjects, components and behaviours.
// Only the members the game calls, doing the real work: lifecycle messages by reflection,
// Instantiate that clones a hierarchy and remaps references into the clone, deferred Destroy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>
		/// Gives only the name, while Unity's Object.ToString adds the type in brackets, so printed
		/// lines such as "sound: play babyCry" carry just the clip name here.
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			return Clone(original, null, false, null);
		}

		/// <summary>
		/// The rotation argument is ignored in this stub, while Unity applies it to the clone.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Clone(original, null, false, position);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return Clone(original, parent, worldPositionStays, null);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.ScheduleDestroy(obj, t);
		}

		/// <summary>There are no scene loads here, so every object already lives on.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		static T Clone<T>(T original, Transform parent, bool worldPositionStays, Vector3? position) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Key is Component) {
					Engine.CopyFields(pair.Key, pair.Value, map);
				}
			}
			if (parent != null) {
				Vector3 world = source.transform.position;
				copy.transform.SetParent(parent, false);
				if (worldPositionStays) {
					copy.transform.position = world;
				}
			}
			if (position.HasValue) {
				copy.transform.position = position.Value;
			}
			Engine.AddToScene(copy);
			return (T)map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					map[c] = copy.AddComponentSilently(c.GetType());
				}
			}
			foreach (Transform child in source.transform.children) {
				CopyHierarchy(child.gameObject, map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name = "GameObject") : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			// Every GameObject gets a RectTransform here, while Unity gives a plain GameObject a
			// Transform and only UI objects a RectTransform.
			transform = new RectTransform();
			transform.go = this;
			components.Add(transform);
			if (inScene) {
				Engine.AddToScene(this);
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) {
				return;
			}
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				Engine.Activate(this, value);
			}
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)AddComponentSilently(typeof(T));
			if (activeInHierarchy && Engine.IsLive(this)) {
				Engine.Wake(c);
			}
			return c;
		}

		internal Component AddComponentSilently(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Calls the method on every MonoBehaviour of an active object, with the value where the method
		/// takes one. A name no method has is skipped.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) {
				return;
			}
			// A name that no behaviour has passes silently in this stub, while Unity's SendMessage
			// by default logs an error when nothing on the object receives it.
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Send(b, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				var b = this as MonoBehaviour;
				if (b != null && b.awoken && go.activeInHierarchy && Engine.IsLive(go)) {
					Engine.SetLive(b, value);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool live;
		[NonSerialized] internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
