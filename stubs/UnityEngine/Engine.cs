// Stand-in for the Unity player loop (not the real engine): Engine is a stand-in-only class the host and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<(Object obj, float due)> timedDestroy = new List<(Object, float)>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(Collider2D a, Collider2D b, GameObject ga, GameObject gb, Vector2 v)> touching = new List<(Collider2D, Collider2D, GameObject, GameObject, Vector2)>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedAccumulator;
		static GameObject hover, pressedOn;
		static bool wasPressed;

		internal class Invocation { public MonoBehaviour target; public string method; public float due; }

		/// <summary>The build list: index = build index, as Unity's build settings give it.</summary>
		public static List<string> Scenes = new List<string>();
		/// <summary>Set only by a test's own call: the billing stand-in then lets purchases succeed.</summary>
		public static bool StorePays;
		internal static event Action OnReset;
		internal static void NextFrame(Action a) { nextFrame.Add(a); }

		public static void AddAsset(string path, Object obj)
		{
			if (obj is GameObject go) go.isAsset = true;
			assets[path] = obj;
		}
		internal static Object Asset(string path) { assets.TryGetValue(path, out Object o); return o; }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); pendingDestroy.Clear(); timedDestroy.Clear(); invokes.Clear(); routines.Clear(); touching.Clear(); nextFrame.Clear();
			assets.Clear(); Resources.cache.Clear(); PlayerPrefs.values.Clear(); Scenes.Clear();
			SceneManagement.SceneManager.Clear();
			Time.Clear(); Input.mousePosition = Vector3.zero; Input.pressed = false;
			hover = pressedOn = null; wasPressed = false; fixedAccumulator = 0; StorePays = false;
			OnReset?.Invoke();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			foreach (Action a in nextFrame.ToList()) { nextFrame.Remove(a); a(); }
			Time.Advance(FrameTime);
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= FrameTime - 1e-6f)
			{
				fixedAccumulator -= FrameTime;
				FixedStep();
			}
			// A script whose object an earlier Start has just deactivated starts when it is active again, as in Unity.
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start", null); }
			MouseMessages();
			foreach (MonoBehaviour mb in Live()) if (mb.started) Send(mb, "Update", null);
			foreach (Invocation inv in invokes.Where(v => v.due <= Time.time + 1e-5f).OrderBy(v => v.due).ToList())
			{
				invokes.Remove(inv);
				if (inv.target != null) Send(inv.target, inv.method, null, true);
			}
			ResumeRoutines(w => w == null ? (bool?)true
				: w is WaitForSeconds || w is WaitForSecondsRealtime ? (bool?)null
				: w is IEnumerator || w is Coroutine ? (bool?)null : false);
			foreach (MonoBehaviour mb in Live()) if (mb.started) Send(mb, "LateUpdate", null);
			ResumeRoutines(w => w is WaitForEndOfFrame);
			foreach (var d in timedDestroy.Where(d => d.due <= Time.time + 1e-5f).ToList()) { timedDestroy.Remove(d); pendingDestroy.Add(d.obj); }
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			SceneManagement.SceneManager.LoadPending();
		}

		static void FixedStep()
		{
			foreach (MonoBehaviour mb in Live()) if (mb.started) Send(mb, "FixedUpdate", null);
			StepBodies();
			touching.RemoveAll(t => t.ga == null || t.gb == null || Removed(t.a) || Removed(t.b));
			foreach (var t in touching.ToList()) Contact(t.a, t.b, t.ga, t.gb, t.v, "Stay");
			ResumeRoutines(w => w is WaitForFixedUpdate);
		}

		/// <summary>A collider that was there and has been destroyed or disabled: its contacts end, as in the engine.</summary>
		static bool Removed(Collider2D c) { return (object)c != null && (c == null || !c.enabled); }

		internal static void StepBodies()
		{
			foreach (Rigidbody2D body in SceneObjects().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList()) body.FixedStep();
		}

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.InScene).ToList(); }
		static List<MonoBehaviour> Live()
		{
			return SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.awoken).ToList();
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Send(mb, "Awake", null);
		}
		internal static void AwakenTree(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Awaken(mb);
			foreach (Transform child in go.transform.children.ToList()) AwakenTree(child.gameObject);
		}
		/// <summary>Coroutines stop for good when their object is deactivated, as in Unity.</summary>
		internal static void StopInactiveRoutines()
		{
			routines.RemoveAll(r => r.owner == null || r.owner.gameObject == null || !r.owner.gameObject.activeInHierarchy);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		internal static bool Send(MonoBehaviour mb, string name, object arg, bool required = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null)
			{
				if (required) Debug.LogError("Trying to call " + name + " on " + mb.GetType().Name + ": no such method");
				return false;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Select((p, i) => i == 0 && arg != null ? arg : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
			object result;
			// An exception thrown by a script method leaves Engine.Step and ends the frame there,
			// whereas Unity logs it and carries on with the other scripts.
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine && (name == "Start" || name.StartsWith("On"))) StartRoutine(mb, routine, null);
			return true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine { owner = owner, methodName = methodName };
			c.stack.Add(routine);
			routines.Add(c);
			Advance(c);
			return c;
		}

		/// <summary>Runs a coroutine until it yields something to wait for.</summary>
		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack[c.stack.Count - 1];
				if (!routines.Contains(c)) return;
				if (!top.MoveNext()) { c.stack.RemoveAt(c.stack.Count - 1); continue; }
				object w = top.Current;
				if (w is IEnumerator nested) { c.stack.Add(nested); continue; }
				c.waitingFor = w;
				if (w is WaitForSeconds s) c.resumeAt = Time.time + s.seconds;
				if (w is WaitForSecondsRealtime r) c.resumeAt = Time.unscaledTime + r.seconds;
				return;
			}
			c.done = true;
			routines.Remove(c);
		}

		static void ResumeRoutines(Func<object, bool?> due)
		{
			foreach (Coroutine c in routines.ToList())
			{
				if (!routines.Contains(c)) continue;
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); continue; }
				object w = c.waitingFor;
				bool ready = due(w) ?? (w is WaitForSeconds ? Time.time + 1e-5f >= c.resumeAt
					: w is WaitForSecondsRealtime ? Time.unscaledTime + 1e-5f >= c.resumeAt
					: w is Coroutine other ? other.done : false);
				if (ready) Advance(c);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) if (!(c is Transform)) DestroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				go.destroyed = go.transform.destroyed = true;
				objects.Remove(go);
				return;
			}
			if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb)
				{
					// Only OnDestroy is sent here; Unity sends OnDisable first to a script that is
					// enabled and active.
					if (mb.awoken && comp.gameObject.InScene) Send(mb, "OnDestroy", null);
					routines.RemoveAll(r => r.owner == mb);
					invokes.RemoveAll(i => i.target == (object)mb);
				}
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				comp.gameObject.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original is Component oc) return ((GameObject)Clone(oc.gameObject, parent, position, rotation)).components[oc.gameObject.components.IndexOf(oc)];
			if (!(original is GameObject src))
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, map);
			foreach (var pair in map.Where(p => p.Key is Component).ToList())
				CopyFields(pair.Key, pair.Value, map, pair.Key.GetType().Assembly == typeof(Engine).Assembly);
			clone.name = src.name + "(Clone)";
			if (parent != null) clone.transform.SetParent(parent, position.HasValue);
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			if (clone.InScene && clone.activeInHierarchy) AwakenTree(clone);
			return clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = go;
			if (src.transform is RectTransform) go.AddComponent<RectTransform>();
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static readonly HashSet<string> bookkeeping = new HashSet<string> { "go", "destroyed", "awoken", "started", "children", "parentTr", "localPos", "localScl", "localRot" };

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool allFields)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (bookkeeping.Contains(f.Name) && engineType) continue;
					// In a cloned object tree, a script's private fields are skipped even when
					// marked SerializeField, though Unity's Instantiate copies them.
					if (!(allFields || engineType || f.IsPublic) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					object v = f.GetValue(from);
					if (v is Object o) v = map.TryGetValue(o, out Object m) ? m : o;
					else if (v is Array arr) v = RemapArray(arr, map);
					else if (v is IList list && v.GetType().IsGenericType)
					{
						var copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object em) ? em : e);
						v = copy;
					}
					else if (v != null && !(v is string) && !v.GetType().IsValueType && !engineType) continue;
					f.SetValue(to, v);
				}
			}
		}

		static Array RemapArray(Array arr, Dictionary<Object, Object> map)
		{
			var copy = (Array)arr.Clone();
			for (int i = 0; i < copy.Length; i++)
				if (copy.GetValue(i) is Object o && map.TryGetValue(o, out Object m)) copy.SetValue(m, i);
			return copy;
		}

		/// <summary>Says that two objects start touching: the enter messages go to both, stay messages every fixed step.</summary>
		public static void Touch(GameObject a, GameObject b, Vector2 relativeVelocity = default(Vector2))
		{
			Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
			touching.Add((ca, cb, a, b, relativeVelocity));
			Contact(ca, cb, a, b, relativeVelocity, "Enter");
		}

		/// <summary>Says that two objects stop touching: the exit messages go to both.</summary>
		public static void Part(GameObject a, GameObject b)
		{
			int i = touching.FindIndex(t => (t.ga == a && t.gb == b) || (t.ga == b && t.gb == a));
			if (i < 0) return;
			var p = touching[i];
			touching.RemoveAt(i);
			Contact(p.a, p.b, p.ga, p.gb, p.v, "Exit");
		}

		static void Contact(Collider2D ca, Collider2D cb, GameObject a, GameObject b, Vector2 v, string phase)
		{
			bool trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger);
			var point = new ContactPoint2D { point = (a.transform.position + b.transform.position) / 2 };
			foreach (var (self, other, otherCollider, sign) in new[] { (a, b, cb, 1f), (b, a, ca, -1f) })
			{
				if (self == null || other == null || !self.activeInHierarchy) continue;
				object arg = trigger ? (object)otherCollider
					: new Collision2D { gameObject = other, collider = otherCollider, relativeVelocity = v * sign, contacts = new[] { point } };
				foreach (var mb in self.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
					Send(mb, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
			}
		}

		/// <summary>Sets the pointer: Input.mousePosition and mouse button 0; OnMouse* messages follow each frame.</summary>
		public static void Mouse(Vector3 screenPosition, bool pressed)
		{
			Input.mousePosition = screenPosition;
			Input.pressed = pressed;
		}

		static void MouseMessages()
		{
			Camera cam = Camera.main;
			GameObject over = null;
			if (cam != null)
			{
				Vector2 p = cam.ScreenToWorldPoint(Input.mousePosition);
				over = SceneObjects().Where(g => g.activeInHierarchy)
					.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && c.Contains(p))
					.OrderBy(c => c.transform.position.z).Select(c => c.gameObject).FirstOrDefault();
			}
			if (hover != over)
			{
				if (hover != null) MouseSend(hover, "OnMouseExit");
				if (over != null) MouseSend(over, "OnMouseEnter");
				hover = over;
			}
			if (over != null) MouseSend(over, "OnMouseOver");
			if (Input.pressed && !wasPressed && over != null) { pressedOn = over; MouseSend(over, "OnMouseDown"); }
			if (!Input.pressed && wasPressed && pressedOn != null) { MouseSend(pressedOn, "OnMouseUp"); pressedOn = null; }
			wasPressed = Input.pressed;
		}

		static void MouseSend(GameObject go, string message)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().Where(m => m.isActiveAndEnabled).ToList()) Send(mb, message, null);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Returns the plain frame delta; Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		/// <summary>
		/// Frames step physics every Engine.FrameTime regardless of this value, while Unity uses it
		/// as the fixed-step interval.
		/// </summary>
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static float timeScale { get; set; } = 1;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Each frame passes a fixed 0.02 unscaled seconds here, rather than the measured time
		/// between frames as in Unity.
		/// </summary>
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt; deltaTime = dt * timeScale;
			unscaledTime += dt; time += deltaTime;
		}
		internal static void Clear() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1; fixedDeltaTime = Engine.FrameTime; }
	}

	public static class Input
	{
		internal static bool pressed;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 is tracked, set through Engine.Mouse; other buttons read false, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static float GetAxis(string axisName) { return 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720, unlike Unity, which reports the current window or display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed at 4096; Unity reports the graphics device's limit.
		/// </summary>
		public static int maxTextureSize { get { return 4096; } }
	}

	public static class Application
	{
		/// <summary>
		/// Always true and always Android, whatever the real host; Unity reports the actual state
		/// and platform.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Only writes the URL to standard output; Unity opens it in a browser or the app that
		/// handles it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public sealed class PlayerPrefs
	{
		/// <summary>
		/// Held only in memory and emptied by Engine.Reset; Unity keeps PlayerPrefs on disk between
		/// runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public class SceneManager
	{
		static Scene active = new Scene { name = "", buildIndex = -1 };
		static int pending = -1;
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.Scenes.Count) { Debug.LogError("Scene " + sceneBuildIndex + " is not in the build list"); return; }
			pending = sceneBuildIndex;
		}
		public static void LoadScene(string sceneName)
		{
			int index = Engine.Scenes.IndexOf(sceneName);
			if (index < 0) { Debug.LogError("Scene '" + sceneName + "' is not in the build list"); return; }
			pending = index;
		}

		internal static void Clear() { active = new Scene { name = "", buildIndex = -1 }; pending = -1; }

		internal static void LoadPending()
		{
			if (pending < 0) return;
			int index = pending;
			pending = -1;
			foreach (GameObject go in Engine.objects.ToList())
				if (go.transform.parent == null && !go.keep && !go.isAsset) Engine.DestroyNow(go);
			Engine.touching.Clear();
			// The new scene adds no objects of its own, whereas Unity builds the loaded scene's
			// contents before raising sceneLoaded.
			active = new Scene { name = Engine.Scenes[index], buildIndex = index };
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}
	}
}
