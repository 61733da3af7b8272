// Stand-in for UnityEngine's object model (not the real engine): Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return objName; }
		internal virtual void SetName(string value) { objName = value; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		/// <summary>Destroyed, or a component made with new and never attached to a GameObject: null to the scripts, as in Unity.</summary>
		static bool IsNull(Object o) { return (object)o == null || o.destroyed || (o is Component c && c.go == null); }
		public static implicit operator bool(Object exists) { return exists != null; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { if ((object)obj != null) Engine.pendingDestroy.Add(obj); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) Engine.timedDestroy.Add((obj, Time.time + t)); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		/// <summary>
		/// The root of the hierarchy is kept even when target sits on a child object, whereas Unity
		/// applies DontDestroyOnLoad only to root GameObjects and logs a warning for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, null, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, position, rotation); }
	}


	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, isAsset;
		internal Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			Attach(tr);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		/// <summary>
		/// Any string is accepted and stored here, unlike Unity, which throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		internal bool InScene { get { return !destroyed && !tr.root.gameObject.isAsset; } }

		void Attach(Component c) { c.go = this; components.Add(c); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform t)
			{
				// A RectTransform takes the place of the plain Transform, as in Unity.
				t.CopyFrom(tr);
				components[components.IndexOf(tr)] = t;
				t.go = this;
				tr = t;
				return t;
			}
			Attach(c);
			if (c is MonoBehaviour mb && InScene && activeInHierarchy) Engine.Awaken(mb);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return new T[0];
			return components.OfType<T>().Concat(tr.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value && InScene && activeInHierarchy) Engine.AwakenTree(this);
			if (!value) Engine.StopInactiveRoutines();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var mb in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Send(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// A name containing '/' is compared whole against one object's name here, while Unity
		/// treats it as a path and walks the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		internal override string GetName() { return go != null ? go.name : base.GetName(); }
		internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		/// <summary>
		/// Parents whose GameObject is inactive are searched too, while Unity's overload without
		/// includeInactive returns components only from active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this only stores the flag; Unity also calls OnEnable or OnDisable on the
		/// behaviour when it changes.
		/// </summary>
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled { get { return enabled && go != null && go.activeInHierarchy; } }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTr;
		Vector3 localPos, localScl = new Vector3(1, 1, 1);
		Quaternion localRot = Quaternion.identity;

		internal void CopyFrom(Transform t)
		{
			localPos = t.localPos; localScl = t.localScl; localRot = t.localRot; parentTr = t.parentTr;
			children.AddRange(t.children);
			foreach (var c in children) c.parentTr = this;
			if (parentTr != null) parentTr.children[parentTr.children.IndexOf(t)] = this;
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentTr == null ? new Vector3(1, 1, 1) : parentTr.lossyScale;
				return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
			}
		}
		public Vector3 position
		{
			get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
			set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
			set { localRot = parentTr == null ? value : Inverse(parentTr.rotation) * value; }
		}

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public Transform parent { get { return parentTr; } set { SetParent(value); } }
		public Transform root { get { return parentTr == null ? this : parentTr.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			parentTr?.children.Remove(this);
			parentTr = parent;
			parent?.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		/// <summary>
		/// The rect is always centred on the pivot and sized by sizeDelta, ignoring anchors and
		/// pivot, which Unity takes into account.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Engine.routines.RemoveAll(r => r.owner == this && r.stack.Count > 0 && r.stack.First() == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.routines.Remove(routine); }
		public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.methodName == methodName); }
		public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly List<IEnumerator> stack = new List<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
