// Plain stand-in of the Unity engine: the host's part, which the engine does for the scripts and which the
// example and the tests drive. A frame loop with a fixed time step, messages by name, Invoke and coroutine
// timers, the mouse, deferred Destroy, and scenes registered by name and build index with a builder each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHost
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances by this fixed step times Time.timeScale, so Run(1f) gives ceil(1 /
		/// 0.02 - 0.001) = 50 frames; Unity instead measures each frame's real duration.
		/// </summary>
		public const float Step = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
		static readonly List<Component> toWake = new List<Component>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static object pendingScene;
		static int building;
		static GameObject pressed;

		internal static float deltaTime;
		internal static Vector3 mousePosition;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static string sceneName = "";
		internal static int sceneIndex;

		public static int frameCount { get; private set; }
		public static float time { get; private set; }
		public static readonly List<string> urls = new List<string>();
		public static readonly List<string> events = new List<string>();
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quit;

		class Timer { public MonoBehaviour owner; public string method; public float due, repeat; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; public int frame; }

		// An empty world: no objects, scenes, timers, input, prefs or records; time at 0.
		public static void Reset()
		{
			foreach (GameObject o in objects) { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); destroyQueue.Clear(); timers.Clear(); routines.Clear(); scenes.Clear(); toWake.Clear();
			urls.Clear(); events.Clear(); errors.Clear(); keysDown.Clear(); PlayerPrefs.values.Clear();
			pendingScene = null; building = 0; pressed = null; quit = false;
			sceneName = ""; sceneIndex = 0; frameCount = 0; time = 0; deltaTime = 0; Time.timeScale = 1f;
			mousePosition = new Vector3();
		}

		public static void AddScene(string name, int index, Action build = null) => scenes[name] = (index, build);

		// Builds objects as a scene does: Awake and OnEnable come once every field is set.
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			List<Component> woken = new List<Component>(toWake);
			toWake.Clear();
			foreach (Component c in woken) Wake(c);
		}

		public static Camera MainCamera()
		{
			GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.transform.position = new Vector3(0, 0, -10);
			return camera.AddComponent<Camera>();
		}

		public static void Frame(int count = 1)
		{
			for (int n = 0; n < count; n++) OneFrame();
		}

		public static void Run(float seconds) => Frame((int)Math.Ceiling(seconds / Step - 0.001));

		static void OneFrame()
		{
			frameCount++;
			deltaTime = Step * Time.timeScale;
			time += deltaTime;
			foreach (MonoBehaviour b in Behaviours()) StartOnce(b);
			foreach (MonoBehaviour b in Behaviours())
			{
				StartOnce(b);
				if (Live(b) && b.enabled) Call(b, "Update", null, false);
			}
			if (pressed != null) SendMessage(pressed, "OnMouseDrag", null, false);
			foreach (Timer t in timers.ToArray())
			{
				if (t.due > time || !timers.Contains(t)) continue;
				if (t.owner == null) { timers.Remove(t); continue; }
				if (t.repeat < 0) timers.Remove(t); else t.due += Math.Max(t.repeat, Step);
				Call(t.owner, t.method, null, false);
			}
			foreach (Routine r in routines.ToArray())
				if (r.due <= time && r.frame < frameCount && routines.Contains(r)) Advance(r);
			EndOfFrame();
			keysDown.Clear();
		}

		// Start once, before the script's first Update (also for a script added during this frame).
		static void StartOnce(MonoBehaviour b)
		{
			if (b.started || !Live(b) || !b.enabled) return;
			b.started = true;
			Call(b, "Start", null, false);
		}

		static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>();

		static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

		// The mouse, at a world point (the camera turns it into Input.mousePosition).
		public static void Press(Vector3 world)
		{
			Move(world);
			pressed = null;
			float nearest = float.MaxValue;
			foreach (GameObject o in objects)
			{
				Collider c = o.GetComponent<Collider>();
				if (c == null || !c.enabled || !o.activeInHierarchy) continue;
				Bounds b = c.bounds;
				// The pick is an x/y test against each collider's axis-aligned bounds, with the
				// lowest min.z winning; Unity instead casts a ray from the camera into the scene.
				if (world.x < b.min.x || world.x > b.max.x || world.y < b.min.y || world.y > b.max.y) continue;
				if (b.min.z < nearest) { nearest = b.min.z; pressed = o; }
			}
			if (pressed != null) SendMessage(pressed, "OnMouseDown", null, false);
		}

		public static void Move(Vector3 world)
		{
			Camera camera = Camera.main;
			Vector3 screen = camera == null ? world : camera.WorldToScreenPoint(world);
			mousePosition = new Vector3(screen.x, screen.y, 0);
		}

		public static void Release()
		{
			GameObject up = pressed;
			pressed = null;
			if (up != null) SendMessage(up, "OnMouseUp", null, false);
		}

		// A player's drag: press on the object, move it to the point over a few frames, let go.
		public static void Drag(GameObject target, Vector3 to, int steps = 5)
		{
			Vector3 from = target.transform.position;
			Press(from);
			for (int i = 1; i <= steps; i++)
			{
				Move(Vector3.Lerp(from, to, (float)i / steps));
				Frame();
			}
			Release();
			Frame();
		}

		public static void Tap(GameObject target)
		{
			Press(target.transform.position);
			Frame();
			Release();
			Frame();
		}

		public static void KeyDown(KeyCode key) => keysDown.Add(key);

		internal static void SendMessage(GameObject target, string method, object value, bool hasValue)
		{
			if (!target.activeInHierarchy) return;
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed) Call(b, method, value, hasValue);
		}

		static void Call(MonoBehaviour target, string name, object value, bool hasValue)
		{
			MethodInfo method = Method(target.GetType(), name, hasValue);
			if (method == null) return;
			try
			{
				object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
				if (method.Invoke(target, args) is IEnumerator routine) StartCoroutine(target, routine);
			}
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Debug.LogError(e.InnerException);
			}
		}

		static MethodInfo Method(Type type, string name, bool hasValue)
		{
			if (methods.TryGetValue((type, name, hasValue), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			return methods[(type, name, hasValue)] = found;
		}

		internal static void Register(GameObject o) => objects.Add(o);

		internal static void Added(Component c)
		{
			if (c.gameObject.activeInHierarchy) WakeOrDefer(c);
		}

		static void WakeOrDefer(Component c)
		{
			if (building > 0) toWake.Add(c); else Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.awoken || !Live(c)) return;
			c.awoken = true;
			if (c is AudioSource a && a.enabled && a.playOnAwake) a.Play();
			if (!(c is MonoBehaviour b)) return;
			Call(b, "Awake", null, false);
			if (b.enabled && Live(b)) Call(b, "OnEnable", null, false);
		}

		internal static void Enabled(Behaviour b)
		{
			if (b is MonoBehaviour m && m.awoken && Live(m)) Call(m, "OnEnable", null, false);
		}

		internal static void ActiveChanged(GameObject o, bool wasActive)
		{
			bool active = o.activeInHierarchy;
			if (active == wasActive) return;
			List<Component> all = new List<Component>();
			Collect(o, all);
			if (!active)
			{
				// Deactivation only drops the coroutines here and sends no OnDisable, though Unity
				// sends it.
				routines.RemoveAll(r => all.Contains(r.owner));
				return;
			}
			foreach (Component c in all)
			{
				if (!c.awoken) WakeOrDefer(c);
				else if (c is Behaviour b && b.enabled) Enabled(b);
			}
		}

		static void Collect(GameObject o, List<Component> into)
		{
			if (!o.activeSelf) return;
			into.AddRange(o.components);
			for (int i = 0; i < o.transform.childCount; i++) Collect(o.transform.GetChild(i).gameObject, into);
		}

		internal static void AddTimer(MonoBehaviour owner, string method, float delay, float repeat) =>
			timers.Add(new Timer { owner = owner, method = method, due = time + delay, repeat = repeat });

		internal static void CancelTimers(MonoBehaviour owner) => timers.RemoveAll(t => t.owner == owner);

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			if (r.owner == null || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); return; }
			r.frame = frameCount;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { errors.Add(e); Debug.LogError(e); more = false; }
			if (!more) { routines.Remove(r); return; }
			// A yielded IEnumerator does not run as a nested coroutine, as it would in Unity. Like
			// anything other than WaitForSeconds, it only waits until the next frame.
			r.due = r.body.Current is WaitForSeconds w ? time + w.seconds : time;
		}

		internal static void Destroy(Object target)
		{
			if (target is object && !destroyQueue.Contains(target)) destroyQueue.Add(target);
		}

		static void EndOfFrame()
		{
			Object[] queue = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object target in queue)
			{
				if (target is GameObject o) DestroyNow(o);
				else if (target is Component c && c.gameObject != null)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			if (pendingScene == null) return;
			object next = pendingScene;
			pendingScene = null;
			foreach (GameObject o in objects.ToArray())
				if (o.transform.parent == null && !o.keptOnLoad) DestroyNow(o);
			// A name or index never given to AddScene still empties the scene, with index -1 for
			// an unknown name. Unity refuses to load a scene missing from the build.
			string name = next as string ?? scenes.FirstOrDefault(s => s.Value.index == (int)next).Key ?? "";
			sceneName = name;
			sceneIndex = next is int i ? i : scenes.TryGetValue(name, out var known) ? known.index : -1;
			if (scenes.TryGetValue(name, out var scene) && scene.build != null) Build(scene.build);
		}

		static void DestroyNow(GameObject o)
		{
			if (o.destroyed) return;
			for (int i = o.transform.childCount - 1; i >= 0; i--) DestroyNow(o.transform.GetChild(i).gameObject);
			o.transform.parent?.children.Remove(o.transform);
			// Destroyed objects get no OnDisable or OnDestroy message here, unlike Unity.
			o.destroyed = true;
			foreach (Component c in o.components) c.destroyed = true;
			objects.Remove(o);
			timers.RemoveAll(t => t.owner.gameObject == o);
			routines.RemoveAll(r => r.owner.gameObject == o);
			if (pressed == o) pressed = null;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			if (target is GameObject o) o.keptOnLoad = true;
			else if (target is Component c) c.gameObject.keptOnLoad = true;
		}

		internal static void LoadScene(int index) => pendingScene = index;
		internal static void LoadScene(string name) => pendingScene = name;

		/// <summary>
		/// Only an exact name matches; Unity also reads a name containing '/' as a hierarchy path.
		/// </summary>
		internal static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		internal static GameObject[] FindWithTag(string tag) => objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

		internal static T FindObjectOfType<T>() where T : UnityEngine.Object =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault(c => !c.destroyed);
	}
}
