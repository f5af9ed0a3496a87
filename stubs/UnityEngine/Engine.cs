// Stand-in for the Unity engine (UnityEngine): the host-side loop that Unity itself would run.
// Not a Unity API: the host calls it to load the scene, run frames of 0.02 s (one FixedUpdate
// each), tap buttons, drag objects, press keys and reset everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		class Pending
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public double rate;
		}

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static List<Action> nextFrame = new List<Action>();
		static bool loaded;
		static int frame;

		/// <summary>Every line the game shows the user: logs, sounds, URLs, ads.</summary>
		public static readonly List<string> Output = new List<string>();
		public static bool Echo;
		public static event Action AfterFrame;
		public static event Action OnReset;

		public static void Print(string line)
		{
			Output.Add(line);
			if (Echo) {
				Console.WriteLine(line);
			}
		}

		public static void Reset()
		{
			scene.ToList().ForEach(MarkDestroyed);
			invokes.Clear();
			destroys.Clear();
			contacts.Clear();
			nextFrame.Clear();
			Output.Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			loaded = false;
			frame = 0;
			Time.time = 0f;
			AfterFrame = null;
			OnReset?.Invoke();
		}

		/// <summary>Marks a hierarchy the host built as a prefab: an asset outside the scene.</summary>
		public static GameObject Prefab(GameObject root)
		{
			scene.Remove(root);
			root.isAsset = true;
			foreach (Transform child in root.transform.children) {
				Prefab(child.gameObject);
			}
			return root;
		}

		/// <summary>Loads the built scene: Awake and OnEnable for every active object, as Unity does.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (GameObject g in SceneObjects()) {
				if (g.activeInHierarchy) {
					foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) {
						Wake(b);
					}
				}
			}
		}

		public static void NextFrame(Action action)
		{
			nextFrame.Add(action);
		}

		public static void Frame()
		{
			frame++;
			Time.time = frame * Time.deltaTime;
			Input.BeginFrame();
			StartAll();
			// Each frame runs exactly one FixedUpdate and advances Time.time by exactly deltaTime,
			// while Unity runs zero or several FixedUpdate calls per frame depending on the real
			// time that has passed.
			Broadcast("FixedUpdate");
			Physics();
			StartAll();
			// Unity also calls LateUpdate after Update every frame, but this stub never sends it,
			// so a LateUpdate method in the game does not run here.
			Broadcast("Update");
			RunInvokes();
			var actions = nextFrame;
			nextFrame = new List<Action>();
			actions.ForEach(a => a());
			foreach (var d in destroys.Where(d => d.Key <= Time.time + 1e-6).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.Value);
			}
			AfterFrame?.Invoke();
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) {
				Frame();
			}
		}

		/// <summary>A tap reaches the Button's calls only while it is active and enabled.</summary>
		public static bool Tap(GameObject target)
		{
			var button = target.GetComponent<Button>();
			// Only enabled and active are checked here, while Unity's Button also ignores clicks
			// while it is not interactable.
			bool reached = button != null && button.enabled && target.activeInHierarchy;
			if (reached) {
				button.onClick.Invoke();
			}
			Frame();
			return reached;
		}

		/// <summary>
		/// Drags an object through the points, one frame each, then holds the last point for the
		/// given seconds before the drag ends. Only enabled handlers of an active object get events.
		/// </summary>
		public static void Drag(GameObject target, Vector2[] points, float hold = 0f)
		{
			var data = new PointerEventData { position = points[0] };
			// Drag events reach only the target's own handlers and fire without any movement
			// threshold, while Unity's event system sends each one to the nearest handler up the
			// parent chain and begins a drag only past its drag threshold.
			Handlers<IBeginDragHandler>(target).ForEach(h => h.OnBeginDrag(data));
			Frame();
			foreach (Vector2 p in points.Skip(1)) {
				data.position = p;
				Handlers<IDragHandler>(target).ForEach(h => h.OnDrag(data));
				Frame();
			}
			Wait(hold);
			Handlers<IEndDragHandler>(target).ForEach(h => h.OnEndDrag(data));
			Frame();
		}

		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
			Frame();
		}

		/// <summary>
		/// Finds a scene object by a path of names from a root, e.g. "Canvas/Play". Of children with
		/// the same name, an active one is taken first.
		/// </summary>
		public static GameObject Find(string path)
		{
			IEnumerable<Transform> level = SceneObjects().Where(g => g.transform.parent == null).Select(g => g.transform);
			Transform found = null;
			foreach (string part in path.Split('/')) {
				// Inactive objects can be found here too, while GameObject.Find in Unity returns
				// only active ones.
				found = level.Where(t => t.name == part).OrderBy(t => t.gameObject.activeSelf ? 0 : 1).FirstOrDefault();
				if (found == null) {
					return null;
				}
				level = found.children;
			}
			return found.gameObject;
		}

		static List<T> Handlers<T>(GameObject target)
		{
			return target.activeInHierarchy
				? target.components.OfType<T>().Where(h => (h as Behaviour) == null || (h as Behaviour).enabled).ToList()
				: new List<T>();
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return scene.Where(g => !g.destroyed).ToArray();
		}

		internal static bool IsLive(GameObject g)
		{
			return loaded && !g.isAsset;
		}

		internal static void AddToScene(GameObject g)
		{
			Register(g);
			if (loaded && g.activeInHierarchy) {
				Activate(g, true);
			}
		}

		static void Register(GameObject g)
		{
			if (!scene.Contains(g)) {
				scene.Add(g);
			}
			foreach (Transform child in g.transform.children) {
				Register(child.gameObject);
			}
		}

		/// <summary>The hierarchy under g became active or inactive: Awake, OnEnable or OnDisable.</summary>
		internal static void Activate(GameObject g, bool on)
		{
			if (!IsLive(g)) {
				return;
			}
			foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) {
				if (on) {
					Wake(b);
				} else {
					SetLive(b, false);
				}
			}
			foreach (Transform child in g.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) {
					Activate(child.gameObject, on);
				}
			}
		}

		internal static void Wake(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null) {
				return;
			}
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) {
				SetLive(b, true);
			}
		}

		/// <summary>OnEnable when a behaviour comes to life, OnDisable when it stops, once each.</summary>
		internal static void SetLive(MonoBehaviour b, bool live)
		{
			if (b.live != live) {
				b.live = live;
				Send(b, live ? "OnEnable" : "OnDisable");
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out MethodInfo found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType) {
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[key] = found;
			}
			return found;
		}

		internal static void Send(Behaviour b, string message, object argument = null)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m != null) {
				try {
					m.Invoke(b, m.GetParameters().Length == 1 ? new[] { argument } : null);
				} catch (TargetInvocationException e) {
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
		}

		static void StartAll()
		{
			foreach (var b in Running().Where(b => !b.started).ToArray()) {
				if (b.enabled && b.gameObject.activeInHierarchy && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (var b in Running().ToArray()) {
				if (b.enabled && b.started && b.gameObject.activeInHierarchy && !b.destroyed) {
					Send(b, message);
				}
			}
		}

		/// <summary>
		/// Trigger contacts of enabled BoxCollider2Ds on active objects, sent to every MonoBehaviour
		/// of both objects, enabled or not, as Unity does.
		/// </summary>
		static void Physics()
		{
			// Here any two overlapping enabled BoxCollider2Ds count as a trigger contact, with no
			// isTrigger or Rigidbody2D check and no other collider shapes, while Unity sends
			// trigger messages only when a trigger collider and a Rigidbody2D are involved.
			var colliders = SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j])) {
						now.Add((colliders[i], colliders[j]));
					}
				}
			}
			var before = contacts;
			contacts = now;
			foreach (var pair in before.Where(p => !now.Contains(p)).ToList()) {
				Contact(pair, "OnTriggerExit2D");
			}
			foreach (var pair in now.ToList()) {
				Contact(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			}
		}

		static void Contact((Collider2D a, Collider2D b) pair, string message)
		{
			foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) }) {
				if (self != null && other != null && self.gameObject.activeInHierarchy) {
					foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
						Send(b, message, other);
					}
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
		{
			invokes.Add(new Pending { target = target, method = method, due = Time.time + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(p => p.target == target && (method == null || p.method == method));
		}

		static void RunInvokes()
		{
			foreach (var p in invokes.Where(p => p.due <= Time.time + 1e-6).OrderBy(p => p.due).ToList()) {
				if (!invokes.Contains(p)) {
					continue;
				}
				if (p.target == null) {
					invokes.Remove(p);
					continue;
				}
				if (p.rate < 0) {
					invokes.Remove(p);
				} else {
					p.due += p.rate;
				}
				Send(p.target, p.method);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			destroys.Add(new KeyValuePair<double, Object>(Time.time + t, obj));
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null) {
				return;
			}
			var g = obj as GameObject;
			if (g == null) {
				var c = (Component)obj;
				if (c is MonoBehaviour) {
					SetLive((MonoBehaviour)c, false);
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			if (g.activeInHierarchy) {
				Activate(g, false);
			}
			if (g.transform.parent != null) {
				g.transform.parent.children.Remove(g.transform);
			}
			// The behaviours of the destroyed object get only OnDisable, never OnDestroy, which
			// Unity would send.
			MarkDestroyed(g);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			scene.Remove(g);
			g.components.ForEach(c => c.destroyed = true);
			g.transform.children.ForEach(c => MarkDestroyed(c.gameObject));
		}

		/// <summary>
		/// Copies what Unity would serialize from one component to its clone: public fields of the
		/// game's scripts (and every field of the engine's own), pointing references to objects
		/// inside the cloned hierarchy at their copies.
		/// </summary>
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
					// Private fields marked SerializeField and fields whose type is the game's own
					// Serializable class are skipped here, while Unity copies both into the clone.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || engineType) || !Serializable(f.FieldType)) {
						continue;
					}
					f.SetValue(to, CloneValue(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			return t.IsValueType || t == typeof(string) || t == typeof(object) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]))
				|| (t.IsArray && Serializable(t.GetElementType()))
				|| (t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && !typeof(Delegate).IsAssignableFrom(t));
		}

		static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) {
				return value;
			}
			var obj = value as Object;
			if ((object)obj != null) {
				return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
			}
			var list = value as IList;
			if (list != null) {
				var copy = value is Array ? (IList)Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
				for (int i = 0; i < list.Count; i++) {
					if (copy.IsFixedSize) {
						copy[i] = CloneValue(list[i], map);
					} else {
						copy.Add(CloneValue(list[i], map));
					}
				}
				return copy;
			}
			object clone = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, clone, map);
			return clone;
		}
	}
}
