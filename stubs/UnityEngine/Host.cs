// Stand-in for the Unity 5 player loop (UnityEngine): the part of the engine that the host program
// (example/) drives. It keeps the scene's objects, sends the message methods (Awake, OnEnable, Start,
// Update, OnDestroy, OnBecameVisible), runs Invoke, coroutines, the plain 2D physics and animator
// events, loads the scenes that the host registered and steps frames of a fixed unscaled length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Coroutine, this one does not derive from YieldInstruction, and yielding it
	/// from another coroutine does not make that coroutine wait for it.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float waitUntil = -1;
		internal bool done;
		internal int frame;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Host
	{
		/// <summary>
		/// Unity's frames vary in length, but here every Step moves Time forward by exactly this
		/// amount, so Run(1) makes 60 identical frames.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		class Timer { public MonoBehaviour owner; public GameObject target; public string method; public float due; public bool unscaled; }
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Destroyed> destroyQueue = new List<Destroyed>();
		struct Destroyed { public Object obj; public float due; }
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int holding;
		static long created;
		static int pendingScene = -1;
		static bool sceneStarting;

		/// <summary>The scene's tap receiver: pointer events of a tap go to its handlers.</summary>
		public static GameObject TapTarget;

		/// <summary>Where Debug prints; the console unless the host points it elsewhere.</summary>
		public static System.IO.TextWriter Output = Console.Out;

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		public static GameObject NewPrefab(string name)
		{
			var go = new GameObject(name);
			go.asset = true;
			return go;
		}

		/// <summary>Runs build with every message held back, as while a scene or prefab is built.</summary>
		public static void Build(Action build)
		{
			holding++;
			try { build(); } finally { holding--; }
		}

		public static IEnumerable<GameObject> Objects { get { return Live(); } }
		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.live).ToList(); }
		internal static long Register(GameObject go) { objects.Add(go); return created++; }

		// ───────── messages ─────────

		internal static void Call(MonoBehaviour mb, string name, object arg = null)
		{
			var key = (mb.GetType(), name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
				methods[key] = m;
			}
			if (m == null) return;
			object result;
			try
			{
				result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
				return;
			}
			var routine = result as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
		}

		/// <summary>Awake and OnEnable for a behaviour added at run time to a live, active object.</summary>
		internal static void Added(Component c)
		{
			var mb = c as MonoBehaviour;
			if (holding == 0 && c.gameObject.live && c.gameObject.activeInHierarchy)
			{
				if (mb != null) Wake(mb);
				var anim = c as Animator;
				if (anim != null) anim.WentLive();
			}
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform)
				foreach (var g in Tree(t.gameObject)) yield return g;
		}

		static void GoLive(IEnumerable<GameObject> gos)
		{
			foreach (var go in gos.ToList())
				foreach (var c in go.components.ToList())
				{
					if (!go.activeInHierarchy || !go.live) break;
					var mb = c as MonoBehaviour;
					if (mb != null) Wake(mb);
					else if (c is Animator && !((Animator)c).live) ((Animator)c).WentLive();
				}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (holding > 0 || !go.live) return;
			if (nowActive) { GoLive(Tree(go).Where(g => g.activeInHierarchy)); return; }
			foreach (var g in Tree(go))
				foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
					StopCoroutines(mb);
				}
		}

		// ───────── instantiate ─────────

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// This is a shallow copy: the copy's reference fields point at the same objects as
				// the original's. Unity instead gives the clone its own copy of the serialized
				// data.
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone;
			Build(() => { clone = CopyTree(source, null, map); });
			clone = (GameObject)map[source];
			foreach (var pair in map.ToList())
			{
				var from = pair.Key as Component;
				if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			clone.asset = false;
			clone.kept = false;
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			if (holding == 0) GoLive(Tree(clone).Where(g => g.activeInHierarchy));
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag; go.activeSelf_ = src.activeSelf_;
			if (src.transform is RectTransform)
			{
				var rt = go.AddComponent<RectTransform>();
				rt.anchoredPosition = ((RectTransform)src.transform).anchoredPosition;
				rt.sizeDelta = ((RectTransform)src.transform).sizeDelta;
			}
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (var c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponent(c.GetType());
			foreach (var child in src.transform.children.ToList()) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// Copies what Unity serializes: public and [SerializeField] fields of the game's scripts, the
		/// state of the engine's own components; references into the copied tree point to the copy.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				engine = t.Assembly == typeof(Host).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (t == typeof(MonoBehaviour)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		/// <summary>
		/// A value that is not an Object, a UnityEvent, an array or a generic list comes back as
		/// the same reference. A nested serializable class is therefore shared by the original and
		/// the clone, while Unity gives the clone its own instance.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			var obj = value as Object;
			if (!ReferenceEquals(obj, null)) { Object m; return map.TryGetValue(obj, out m) ? m : obj; }
			var ev = value as Events.UnityEventBase;
			if (ev != null) return ev.Copy(d => Remap(d.Target, map) is Object target && !ReferenceEquals(target, d.Target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d);
			var arr = value as Array;
			if (arr != null)
			{
				var copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// ───────── destroy ─────────

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			// Objects that are neither GameObjects nor components are marked destroyed at once
			// when t is zero or less, while Unity delays every destruction until after the current
			// Update loop. GameObjects and components go into the queue and are destroyed near the
			// end of a Step, after Update, Invoke and coroutines.
			if (t <= 0 && obj is GameObject == false && obj is Component == false) { obj.destroyed = true; return; }
			destroyQueue.Add(new Destroyed { obj = obj, due = Time.time + t });
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToList()) DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			var mb = obj as MonoBehaviour;
			bool wasLive = mb != null && mb.awoken && mb.gameObject.live;
			if (wasLive && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
			if (wasLive) Call(mb, "OnDestroy");
			obj.destroyed = true;
			if (mb != null) StopCoroutines(mb);
			var c2 = obj as Component;
			if (c2 != null && !(c2 is Transform)) c2.gameObject.components.Remove(c2);
		}

		// ───────── invoke and coroutines ─────────

		internal static void AddInvoke(MonoBehaviour mb, string method, float time)
		{
			timers.Add(new Timer { owner = mb, target = mb.gameObject, method = method, due = Time.time + time });
		}

		/// <summary>An animation event: the message goes to the object after delay seconds of unscaled time.</summary>
		internal static void AddEvent(GameObject target, string method, float delay)
		{
			timers.Add(new Timer { target = target, method = method, due = Time.unscaledTime + delay, unscaled = true });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			var co = new Coroutine { owner = mb, routine = routine, frame = Time.frameCount };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb) { foreach (var co in coroutines.Where(c => c.owner == mb)) co.done = true; }

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); more = false; }
			if (!more) { co.done = true; return; }
			// Only WaitForSeconds delays a coroutine. Any other yielded value, a nested Coroutine
			// included, resumes it on the next frame, whereas Unity waits for a yielded Coroutine
			// to finish.
			var wait = co.routine.Current as WaitForSeconds;
			co.waitUntil = wait != null ? Time.time + wait.seconds : -1;
		}

		// ───────── scenes and frames ─────────

		public static void LoadScene(int index) { pendingScene = index; if (!stepping) DoLoad(); }

		static void DoLoad()
		{
			int index = pendingScene;
			pendingScene = -1;
			foreach (var go in Live().Where(g => g.transform.parent == null && !g.kept)) DestroyNow(go);
			Action build;
			if (!scenes.TryGetValue(index, out build)) throw new ArgumentException("Scene " + index + " is not registered.");
			long first = created;
			Build(build);
			GoLive(objects.Where(g => g.order >= first && g.live && g.activeInHierarchy).OrderBy(g => g.order));
			sceneStarting = true;
		}

		static bool stepping;

		/// <summary>One frame: Start, physics, Update, Invoke, coroutines, destroys, then a pending scene load.</summary>
		public static void Step()
		{
			stepping = true;
			try
			{
				Time.Advance(FrameTime);
				List<MonoBehaviour> fresh;
				while ((fresh = Behaviours().Where(b => !b.started && b.isActiveAndEnabled).ToList()).Count > 0)
					foreach (var mb in fresh)
						if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
				if (sceneStarting)
				{
					sceneStarting = false;
					// OnBecameVisible is sent once, only to objects that have a Renderer when the
					// first frame after a scene load runs, with no camera test, and
					// OnBecameInvisible is never sent. In Unity both follow what the cameras see.
					foreach (var go in Live().Where(g => g.activeInHierarchy && !g.visibleSent && g.GetComponent<Renderer>() != null))
					{
						go.visibleSent = true;
						go.SendMessage("OnBecameVisible");
					}
				}
				// Physics moves once per frame by the frame time, and no FixedUpdate or LateUpdate
				// message is ever sent. Unity steps physics on its own fixed timestep and calls
				// both.
				Physics2D.Step(Time.deltaTime);
				foreach (var mb in Behaviours())
					if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
				foreach (var t in timers.Where(t => (t.unscaled ? Time.unscaledTime : Time.time) >= t.due).ToList())
				{
					timers.Remove(t);
					if (t.owner != null) { if (t.owner) Call(t.owner, t.method); }
					else if (t.target) t.target.SendMessage(t.method);
				}
				foreach (var co in coroutines.ToList())
				{
					if (co.done || co.frame == Time.frameCount) continue;
					if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
					if (co.waitUntil >= 0 && Time.time < co.waitUntil) continue;
					Advance(co);
				}
				coroutines.RemoveAll(c => c.done);
				foreach (var d in destroyQueue.Where(d => d.due <= Time.time).ToList())
				{
					destroyQueue.Remove(d);
					DestroyNow(d.obj);
				}
				timers.RemoveAll(t => t.owner != null ? !t.owner : !t.target);
			}
			finally { stepping = false; }
			if (pendingScene >= 0) DoLoad();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.live).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList();
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Step();
		}

		/// <summary>Input holds the touch for one frame; the tap target's pointer handlers get down, up and click.</summary>
		public static void Tap(Vector2 screen)
		{
			Input.Press(screen);
			if (TapTarget && TapTarget.activeInHierarchy) Pointer(TapTarget, screen, screen, false);
			Step();
			Input.Release();
		}

		/// <summary>The pointer goes down and up on target (a click if it did not move), then a frame runs.</summary>
		public static void Pointer(GameObject target, Vector2 down, Vector2 up)
		{
			Pointer(target, down, up, true);
		}

		static void Pointer(GameObject target, Vector2 down, Vector2 up, bool step)
		{
			foreach (var h in target.GetComponents<EventSystems.IPointerDownHandler>()) h.OnPointerDown(new EventSystems.PointerEventData { position = down });
			foreach (var h in target.GetComponents<EventSystems.IPointerUpHandler>()) h.OnPointerUp(new EventSystems.PointerEventData { position = up });
			if (down == up)
				foreach (var h in target.GetComponents<EventSystems.IPointerClickHandler>()) h.OnPointerClick(new EventSystems.PointerEventData { position = up });
			if (step) Step();
		}

		/// <summary>A new launch: every object goes, kept ones too, with the registrations and the clock.</summary>
		public static void Reset()
		{
			foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear(); scenes.Clear(); resources.Clear(); timers.Clear(); coroutines.Clear(); destroyQueue.Clear();
			Resources.cache.Clear();
			pendingScene = -1; sceneStarting = false; TapTarget = null;
			Physics2D.contacts.Clear();
			Time.Reset();
			Input.Release();
			Application.RegisterLogCallback(null);
		}
	}
}
