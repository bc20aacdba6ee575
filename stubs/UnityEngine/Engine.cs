// Stand-in for the Unity player's runtime: scene loading through builders that the host registers,
// the component lifecycle (Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy),
// messages, Instantiate, Destroy, coroutines and invokes on game time, and box triggers after each
// fixed step. The host (example/) registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double wakeAt; }
		class Repeat { public MonoBehaviour owner; public string method; public double next; public float rate; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> repeats = new List<Repeat>();
		static readonly List<GameObject> toDestroy = new List<GameObject>();
		static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static string pendingLevel;
		static int frameCount;
		static double time, fixedTime;

		public static string loadedLevelName { get; private set; }

		// ---- host API ----

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		// Keeps a built object (and its children) out of the scene, as a prefab asset.
		public static T MakeAsset<T>(T obj) where T : Object
		{
			GameObject g = obj is Component c ? c.gameObject : obj as GameObject;
			g.asset = true;
			return obj;
		}

		// Destroys every root not kept by DontDestroyOnLoad, builds the scene, then wakes what it made.
		public static void LoadScene(string name)
		{
			pendingLevel = null;
			foreach (GameObject g in Live().Where(g => g.transform.parent is null && !g.kept).ToList()) DestroyNow(g);
			int first = objects.Count;
			building = true;
			try { builders[name](); } finally { building = false; }
			loadedLevelName = name;
			foreach (GameObject g in objects.Skip(first).ToList())
				if (InScene(g) && g.activeInHierarchy)
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Enable(mb);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames; i++) Frame(1f / 60f);
		}

		public static void Frame(float dt)
		{
			frameCount++;
			double target = time + dt * Time.timeScale;
			while (fixedTime + Time.fixedDeltaTime <= target + 1e-9) {
				fixedTime += Time.fixedDeltaTime;
				time = fixedTime;
				Time.time = (float)time;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Running().Where(mb => mb.started)) Call(mb, "FixedUpdate");
				Triggers();
			}
			time = target;
			Time.time = (float)time;
			Time.deltaTime = dt * Time.timeScale;
			foreach (MonoBehaviour mb in Running())
				if (!mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Running().Where(mb => mb.started)) Call(mb, "Update");
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && r.frame < frameCount && time >= r.wakeAt - 1e-6) Step(r);
			foreach (Repeat r in repeats.ToList())
				if (repeats.Contains(r) && Alive(r.owner) && time >= r.next - 1e-6) {
					r.next += r.rate;
					Call(r.owner, r.method);
				}
			EndOfFrame();
		}

		// Sends a message to every live object that has a receiver for it (used by native plug-in stand-ins).
		public static void SendToAll(string methodName, object value)
		{
			foreach (GameObject g in Live().Where(InScene).ToList()) Send(g, methodName, value, false);
		}

		// ---- used by the stand-ins ----

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed); }

		internal static GameObject Root(GameObject g)
		{
			while (!(g.transform.parent is null)) g = g.transform.parent.gameObject;
			return g;
		}

		internal static bool InScene(GameObject g) { return !g.destroyed && !Root(g).asset; }
		static bool Alive(MonoBehaviour mb) { return !mb.destroyed && InScene(mb.gameObject) && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Running()
		{
			return Live().Where(g => g.activeInHierarchy && InScene(g))
				.SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(mb => mb.awoken && mb.enabled && !mb.destroyed).ToList();
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static void Enable(MonoBehaviour mb)
		{
			if (building || !InScene(mb.gameObject) || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(Transform t, bool active, bool root = true)
		{
			if (!root && !t.gameObject.self) return;
			foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) {
				if (active) Enable(mb);
				else if (mb.awoken && mb.enabled && InScene(mb.gameObject)) {
					routines.RemoveAll(r => r.owner == mb);
					Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in t.children.ToList()) ActiveChanged(child, active, false);
		}

		internal static void Destroy(Object obj)
		{
			GameObject g = obj is Component c ? c.gameObject : obj as GameObject;
			if (!(g is null) && !toDestroy.Contains(g)) toDestroy.Add(g);
		}

		static void DestroyNow(GameObject g)
		{
			if (g.destroyed) return;
			if (g.activeInHierarchy) ActiveChanged(g.transform, false);
			foreach (Transform t in Subtree(g.transform).ToList()) {
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>())
					if (mb.awoken) Call(mb, "OnDestroy");
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				t.gameObject.destroyed = true;
			}
			g.transform.SetParentRaw(null);
			objects.RemoveAll(o => o.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
			repeats.RemoveAll(r => r.owner.destroyed);
		}

		static IEnumerable<Transform> Subtree(Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToList())
				foreach (Transform d in Subtree(c)) yield return d;
		}

		static void EndOfFrame()
		{
			foreach (GameObject g in toDestroy.ToList()) DestroyNow(g);
			toDestroy.Clear();
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		// ---- messages ----

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		internal static bool Call(Component target, string name, object value = null)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			try {
				// A message method declared as IEnumerator, such as a coroutine Start, is only
				// invoked here and its enumerator is dropped, so none of its body runs; Unity runs
				// such a Start as a coroutine.
				m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		internal static void Send(GameObject g, string name, object value, bool requireReceiver)
		{
			bool received = false;
			foreach (Component c in g.components.ToList())
				if (!c.destroyed && Call(c, name, value)) received = true;
			if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver on " + g.objName);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			if (!r.body.MoveNext()) { routines.Remove(r); return; }
			r.frame = frameCount;
			// Any other yielded value, including WaitForEndOfFrame or a nested Coroutine, resumes
			// the routine on the next frame after Update here, whereas Unity waits for the end of
			// the frame or for the nested coroutine to finish.
			r.wakeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			repeats.Add(new Repeat { owner = owner, method = method, next = time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			repeats.RemoveAll(r => r.owner == owner && r.method == method);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source.transform, null, map);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
				CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) copy.transform.localPos = position.Value;
			if (rotation.HasValue) copy.transform.localRot = rotation.Value;
			foreach (Transform t in Subtree(copy.transform).ToList())
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Enable(mb);
			return map[original];
		}

		static GameObject CopyTree(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject s = source.gameObject;
			var g = new GameObject(s.objName) { tag = s.tag, layer = s.layer };
			g.self = s.self;
			g.transform.localPos = source.localPos;
			g.transform.localRot = source.localRot;
			g.transform.SetParentRaw(parent);
			map[s] = g;
			map[source] = g.transform;
			foreach (Component c in s.components.Where(c => !(c is Transform))) map[c] = g.AddRaw(c.GetType());
			foreach (Transform child in source.children) CopyTree(child, g.transform, map);
			return g;
		}

		// Copies every field the script declares, pointing references inside the copied hierarchy at the copies.
		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			// Private and non-serialized fields are copied too, and lists of Objects keep pointing
			// at the originals. Unity's Instantiate copies only serialized fields, remaps
			// references inside lists, and leaves other fields at their defaults.
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(source);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
						var arr = (Array)a.Clone();
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) arr.SetValue(m, i);
						v = arr;
					}
					f.SetValue(copy, v);
				}
		}

		// ---- physics ----

		static List<BoxCollider> Boxes()
		{
			return Live().Where(g => g.activeInHierarchy && InScene(g)).SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
		}

		static void Bounds(BoxCollider b, out Vector3 min, out Vector3 max)
		{
			// Rotation and scale are ignored, so every box is axis-aligned at its set size; in
			// Unity a box collider turns and scales with its transform.
			Vector3 c = b.transform.position + b.center, h = b.size * 0.5f;
			min = c - h;
			max = c + h;
		}

		/// <summary>
		/// Only OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit, and neither box needs
		/// a Rigidbody, which Unity requires for trigger messages.
		/// </summary>
		static void Triggers()
		{
			List<BoxCollider> boxes = Boxes();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			var entered = new List<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					Bounds(a, out Vector3 amin, out Vector3 amax);
					Bounds(b, out Vector3 bmin, out Vector3 bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var (a, b) in entered) {
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Send(a.gameObject, "OnTriggerEnter", b, false);
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Send(b.gameObject, "OnTriggerEnter", a, false);
			}
		}

		internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (BoxCollider b in Boxes()) {
				if ((layerMask & (1 << b.gameObject.layer)) == 0) continue;
				Bounds(b, out Vector3 min, out Vector3 max);
				float enter = 0f, exit = float.MaxValue;
				if (!Slab(origin.x, d.x, min.x, max.x, ref enter, ref exit) || !Slab(origin.y, d.y, min.y, max.y, ref enter, ref exit)
					|| !Slab(origin.z, d.z, min.z, max.z, ref enter, ref exit)) continue;
				if (enter <= 0f || enter > best) continue;
				best = enter;
				found = true;
				hit = new RaycastHit { distance = enter };
			}
			return found;
		}

		static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
		{
			if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		/// <summary>
		/// A constant 0.02 s here; in Unity fixedDeltaTime is a settable property with 0.02 s as
		/// its default.
		/// </summary>
		public const float fixedDeltaTime = 0.02f;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	/// <summary>
	/// Holds only distance here; Unity's RaycastHit also gives the point, normal and collider that
	/// were hit.
	/// </summary>
	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Engine.Raycast(origin, direction, out hitInfo, maxDistance, layerMask);
		}
	}
}
