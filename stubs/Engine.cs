// Stand-in for the Unity engine's player loop, as the host drives it: the scene (roots, kept
// objects, placeholders), script lifecycle (Awake, OnEnable, Start, Update), coroutines, Invoke,
// SendMessage, deferred Destroy, LoadLevel through registered scene builders, prefab views, and
// the frame clock with injected input. Not a Unity API: the start program and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds of game time per frame, before Time.timeScale.</summary>
		public static float FrameTime = 1f / 30f;
		public static string DataPath = Path.Combine(AppContext.BaseDirectory, "game");
		public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
		public static TextWriter LogWriter = Console.Error;
		/// <summary>Every exception a script threw, and every message that found no receiver.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static string LoadedLevel { get; private set; }

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Pending> destroys = new List<Pending>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Queue<Frame> input = new Queue<Frame>();
		static string pendingLevel;
		// While a scene is built, its scripts wait to wake until every object exists, as in Unity.
		static List<MonoBehaviour> sleeping;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

		class Pending { public MonoBehaviour owner; public Object target; public string method; public float due; }
		class Frame { public Touch[] touches = new Touch[0]; public KeyCode[] keys = new KeyCode[0]; }

		#region host

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Destroys every object, kept ones too, and rewinds the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) DestroyNow(root);
			roots.Clear(); kept.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); input.Clear();
			pendingLevel = null; LoadedLevel = null;
			Time.Rewind();
			Input.Apply(new Touch[0], new KeyCode[0]);
		}

		/// <summary>Touches and keys for one coming frame; each call queues one more frame.</summary>
		public static void QueueInput(Touch[] touches, params KeyCode[] keys)
		{
			input.Enqueue(new Frame { touches = touches ?? new Touch[0], keys = keys ?? new KeyCode[0] });
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Tick();
		}

		/// <summary>Steps frames until this much game time (at time scale 1) has passed.</summary>
		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
			Step(frames);
		}

		public static IEnumerable<GameObject> Roots { get { return roots.Where(r => !r.destroyed); } }

		internal static void Log(string message) { LogWriter.WriteLine(message); }

		#endregion

		#region frame

		static void Tick()
		{
			Frame f = input.Count > 0 ? input.Dequeue() : new Frame();
			Input.Apply(f.touches, f.keys);
			// Each frame passes the same FrameTime rather than the measured length of a real
			// frame, as in Unity.
			Time.Advance(FrameTime);

			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started || !b.awoken || !Live(b)) continue;
				b.started = true;
				Call(b, "Start", NoArg, false);
			}
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
			// more times per frame on its own fixed timestep.
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b)) Call(b, "FixedUpdate", NoArg, false);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b)) Call(b, "Update", NoArg, false);

			foreach (Pending p in invokes.ToArray())
			{
				if (p.due > Time.time || !invokes.Contains(p)) continue;
				invokes.Remove(p);
				if (!p.owner.destroyed) Call(p.owner, p.method, NoArg, true);
			}

			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && r.Ready()) Advance(r);

			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b)) Call(b, "LateUpdate", NoArg, false);

			foreach (Pending p in destroys.ToArray())
			{
				if (p.due > Time.time) continue;
				destroys.Remove(p);
				DestroyNow(p.target);
			}

			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject root in roots.ToArray())
					if (!kept.Contains(root)) DestroyNow(root);
				LoadedLevel = level;
				Action build;
				if (!scenes.TryGetValue(level, out build)) Report("Level '" + level + "' is not registered");
				else
				{
					sleeping = new List<MonoBehaviour>();
					try { build(); }
					catch (Exception e) { LogException(e, "scene " + level); }
					finally
					{
						List<MonoBehaviour> built = sleeping;
						sleeping = null;
						foreach (MonoBehaviour b in built)
							if (!b.awoken && !b.destroyed && b.owner.activeInHierarchy) Awaken(b);
					}
				}
			}
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.owner != null && b.owner.activeInHierarchy;
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		#endregion

		#region objects

		internal static void AddRoot(GameObject go) { roots.Add(go); }

		internal static bool IsStandIn(Type type)
		{
			return type.Assembly == typeof(Engine).Assembly && !type.IsAbstract && type != typeof(Transform) && typeof(Component).IsAssignableFrom(type);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !go.template)
			{
				behaviours.Add(b);
				if (sleeping != null) sleeping.Add(b);
				else if (go.activeInHierarchy) Awaken(b);
			}
			return c;
		}

		static void Awaken(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", NoArg, false);
			if (b.enabled && !b.destroyed) Call(b, "OnEnable", NoArg, false);
		}

		internal static void EnabledChanged(Behaviour c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !b.awoken || b.owner == null || !b.owner.activeInHierarchy) return;
			Call(b, b.enabled ? "OnEnable" : "OnDisable", NoArg, false);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeFlag == value) return;
			bool was = go.activeInHierarchy;
			go.activeFlag = value;
			bool now = go.activeInHierarchy;
			if (was != now) ActiveChanged(go, now);
		}

		static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (active)
				{
					if (!b.awoken) { if (sleeping == null || !sleeping.Contains(b)) Awaken(b); }
					else if (b.enabled) Call(b, "OnEnable", NoArg, false);
				}
				else
				{
					// Deactivating an object stops its scripts' coroutines, as in Unity.
					StopCoroutines(b);
					if (b.awoken && b.enabled) Call(b, "OnDisable", NoArg, false);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeFlag) ActiveChanged(child.gameObject, active);
		}

		internal static void Reparent(Transform t, Transform parent)
		{
			GameObject go = t.gameObject;
			bool was = go.activeInHierarchy;
			if (t.parentTransform != null) t.parentTransform.children.Remove(t);
			else roots.Remove(go);
			t.parentTransform = parent;
			if (parent != null) parent.children.Add(t);
			else if (!go.template) roots.Add(go);
			bool now = go.activeInHierarchy;
			if (was != now) ActiveChanged(go, now);
		}

		internal static void Keep(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Given a child, the whole tree of its root is kept, whereas Unity's DontDestroyOnLoad
			// acts only on root objects.
			if (go != null) kept.Add(go.transform.root.gameObject);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null)) return;
			destroys.Add(new Pending { target = obj, due = Time.time + delay });
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				// Destroying a Transform destroys its whole object here, whereas Unity refuses to
				// destroy a Transform and logs an error.
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				Forget(c);
				c.owner.components.Remove(c);
				return;
			}
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			roots.Remove(go);
			kept.Remove(go);
			// Objects and scripts are only marked destroyed and dropped from the lists; no
			// OnDisable or OnDestroy is sent, unlike Unity, which sends both.
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) Forget(c);
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Remove(b);
			StopCoroutines(b);
			invokes.RemoveAll(p => p.owner == b);
		}

		/// <summary>
		/// GameObject.Find: a path of names from a root (or from any object with the first name).
		/// A part that no scene built is made on the spot as a blank placeholder object.
		/// </summary>
		internal static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			// Inactive objects are matched too, unlike Unity's GameObject.Find, which returns only
			// active ones.
			GameObject first = roots.FirstOrDefault(r => !r.destroyed && r.name == parts[0]);
			if (first == null)
				foreach (GameObject root in roots.ToArray())
				{
					first = Search(root.transform, parts[0]);
					if (first != null) break;
				}
			// Callers never get null here, where Unity's GameObject.Find returns null for a name
			// it cannot find.
			if (first == null) first = new GameObject(parts[0]) { blank = true };
			if (parts.Length == 1) return first;
			return FindChild(first.transform, string.Join("/", parts, 1, parts.Length - 1)).gameObject;
		}

		static GameObject Search(Transform t, string name)
		{
			foreach (Transform child in t.children)
			{
				if (child.gameObject.name == name) return child.gameObject;
				GameObject found = Search(child, name);
				if (found != null) return found;
			}
			return null;
		}

		internal static Transform FindChild(Transform t, string path)
		{
			foreach (string part in path.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (next == null)
				{
					GameObject blank = new GameObject(part, t.gameObject.template) { blank = true };
					Reparent(blank.transform, t);
					next = blank.transform;
				}
				t = next;
			}
			return t;
		}

		/// <summary>
		/// Any tag string is accepted and gives the matching active objects or an empty array,
		/// whereas Unity throws for a tag that is not defined.
		/// </summary>
		internal static GameObject[] FindWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) CollectTagged(root, tag, found);
			return found.ToArray();
		}

		static void CollectTagged(GameObject go, string tag, List<GameObject> found)
		{
			if (!go.activeInHierarchy) return;
			if (go.tag == tag) found.Add(go);
			foreach (Transform child in go.transform.children) CollectTagged(child.gameObject, tag, found);
		}

		internal static Object Instantiate(Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			List<MonoBehaviour> made = new List<MonoBehaviour>();
			// A prefab view is built fresh from its lines. Any other object copies only names,
			// tags, transforms, active flags and component types, with new script instances whose
			// fields keep their defaults, unlike Unity, which clones serialized field values.
			GameObject copy = source.view != null ? source.view.Build(made) : Copy(source, made);
			copy.name = source.name + "(Clone)";
			Wake(copy);
			if (component == null) return copy;
			return copy.GetComponent(component.GetType());
		}

		// Builds live objects without waking them, so the whole tree exists before the Awakes run.
		internal static GameObject NewObject(string name, Transform parent)
		{
			GameObject go = new GameObject(name, true);
			go.template = false;
			if (parent != null) { parent.children.Add(go.transform); go.transform.parentTransform = parent; }
			else roots.Add(go);
			return go;
		}

		internal static void AddSleeping(GameObject go, Type type, List<MonoBehaviour> made)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour b) { behaviours.Add(b); made.Add(b); }
		}

		static GameObject Copy(GameObject source, List<MonoBehaviour> made, Transform parent = null)
		{
			GameObject go = NewObject(source.name, parent);
			go.tag = source.tag;
			go.activeFlag = source.activeFlag;
			go.blank = source.blank;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) AddSleeping(go, c.GetType(), made);
			foreach (Transform child in source.transform.children) Copy(child.gameObject, made, go.transform);
			return go;
		}

		static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.awoken && !b.destroyed) Awaken(b);
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		/// <summary>A script or component type by its class name, from any loaded assembly.</summary>
		internal static Type TypeNamed(string name)
		{
			Type found;
			if (typesByName.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				found = types.FirstOrDefault(t => (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t));
				if (found != null) break;
			}
			if (found == null) throw new ArgumentException("No component type named " + name);
			typesByName[name] = found;
			return found;
		}

		#endregion

		#region messages

		static readonly object NoArg = new object();

		internal static void SendMessage(GameObject go, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed && Call(b, methodName, value, false)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Report("SendMessage " + methodName + " has no receiver on " + go.name);
		}

		/// <summary>Calls a script's method by name, as Unity sends its messages. False when it has none.</summary>
		static bool Call(MonoBehaviour b, string name, object arg, bool required)
		{
			MethodInfo m = Method(b.GetType(), name, arg != NoArg);
			if (m == null)
			{
				if (required) Report("Method " + name + " not found on " + b.GetType().Name);
				return false;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg == NoArg ? null : arg };
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator routine) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e, b.GetType().Name + "." + name);
			}
			return true;
		}

		static MethodInfo Method(Type type, string name, bool withArg)
		{
			string key = type.FullName + ":" + name + ":" + withArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			methods[key] = found;
			return found;
		}

		internal static void Invoke(MonoBehaviour b, string method, float delay)
		{
			invokes.Add(new Pending { owner = b, method = method, due = Time.time + delay });
		}

		internal static void LogException(Exception e, string where)
		{
			string text = "Exception in " + where + ": " + e;
			Errors.Add(text);
			Log(text);
		}

		static void Report(string text)
		{
			Errors.Add(text);
			Log(text);
		}

		#endregion

		#region coroutines

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public int frame;
			public float resumeAt;
			public bool done;

			public bool Ready()
			{
				if (Time.frameCount <= frame) return false;
				if (wait is WaitForSeconds) return Time.time >= resumeAt;
				if (wait is Coroutine c) return c.routine == null || c.routine.done;
				return true;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator body)
		{
			if (b.owner == null || !b.owner.activeInHierarchy)
			{
				Report("Coroutine couldn't be started because the game object '" + (b.owner == null ? b.GetType().Name : b.owner.name) + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = b, body = body };
			routines.Add(r);
			Advance(r);
			return new Coroutine(r);
		}

		static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
				{
					r.done = true;
					routines.Remove(r);
					return;
				}
			}
			catch (Exception e)
			{
				// A coroutine that threw ends; one waiting on it waits on.
				routines.Remove(r);
				LogException(e, r.owner.GetType().Name + " coroutine");
				return;
			}
			r.wait = r.body.Current;
			r.frame = Time.frameCount;
			if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
			if (r.wait is IEnumerator nested) r.wait = StartCoroutine(r.owner, nested);
		}

		internal static void StopCoroutines(MonoBehaviour b) { routines.RemoveAll(r => r.owner == b); }

		#endregion
	}
}
