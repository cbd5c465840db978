// Stand-in for Unity's Object, GameObject, Component and Behaviour: names, activation, the
// component lifecycle (found by name), SendMessage, Destroy and Instantiate with reference remapping.
// Unity does not run here; this keeps the semantics the project's code depends on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public string name { get { return _name; } set { _name = value; } }
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { if (obj != null) EngineLoop.toDestroy.Add(obj); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			float at = Time.time + t;
			EngineLoop.delayed.Add(() => { if (Time.time >= at) { Destroy(obj); return true; } return false; });
		}
		public static void DestroyImmediate(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject) ((GameObject)obj).DestroyNow();
			else if (obj is Component) ((Component)obj).DestroyNow();
			else obj.destroyed = true;
		}
		/// <summary>
		/// Empty here; in Unity this keeps the object through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t)
		{
			// Only components are searched, so asking for GameObject gives null here, unlike
			// Unity.
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> r = new List<T>();
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) r.Add((T)(object)c);
			return r.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static Object Instantiate(Object original, Transform parent)
		{
			return Cloner.Clone(original, parent);
		}
		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null);
		}
	}

	// Instantiate: copies the hierarchy, then every serialized field of each component; references
	// into the copied hierarchy point at the copies, as in Unity.
	static class Cloner
	{
		public static Object Clone(Object original, Transform parent)
		{
			// Only GameObjects and Components can be copied here: any other Object fails the cast
			// below, whereas Unity also clones other objects such as ScriptableObjects.
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEquals.Comparer);
			GameObject copy = CopyHierarchy(src, map);
			foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
				else if (p.Key is Transform) ((Transform)p.Key).CopyTo((Transform)p.Value);
			copy.name = src.name + "(Clone)";
			copy.transform.SetParent(parent, false);
			copy.Activated(null);
			return original is GameObject ? copy : (Object)map[original];
		}
		static GameObject CopyHierarchy(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, (Transform)Activator.CreateInstance(src.transform.GetType(), true));
			go.SetActiveRaw(src.activeSelf);
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyHierarchy(child.gameObject, map);
				cc.transform.SetParentRaw(go.transform);
			}
			return go;
		}
		static void CopyFields(object from, object to, Type t, Dictionary<object, object> map)
		{
			for (; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f)) continue;
					object v = f.GetValue(from);
					Type ft = f.FieldType;
					// Unity's serializer never leaves a field of a serializable class empty.
					if (v == null && ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
						v = Activator.CreateInstance(ft);
					f.SetValue(to, CloneValue(v, map));
				}
		}
		// What a scene file keeps of a field: public or [SerializeField] ones, and the engine's own
		// enabled flag, material and kinematic switch; never delegates or [NonSerialized] ones.
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly && (f.Name == "_enabled" || f.Name == "_material" || f.Name == "_kinematic")) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}
		static object CloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (map.TryGetValue(v, out m)) return m;
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList && t.IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) l.Add(CloneValue(o, map));
				return l;
			}
			// A reference of a type that is not [Serializable] is shared with the original here;
			// Unity does not serialize such a field, so its copy keeps the value its own
			// initializers give.
			if (!t.IsDefined(typeof(SerializableAttribute), false) && !(v is Events.UnityEventBase)) return v;
			// A new instance (its constructor sets what is not serialized), then the serialized fields.
			object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			// Recording the copy first keeps an instance that several fields share as one shared
			// instance in the clone; Unity's serializer gives each field its own copy instead.
			map[v] = c;
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) f.SetValue(c, CloneValue(f.GetValue(v), map));
			return c;
		}

		sealed class ReferenceEquals : IEqualityComparer<object>
		{
			public static readonly ReferenceEquals Comparer = new ReferenceEquals();
			public new bool Equals(object a, object b) { return object.ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool _activeSelf = true;
		bool wasActive;
		/// <summary>
		/// Any string can be set here; Unity throws when the tag is not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, new Transform()) { Activated(null); }
		public GameObject(string name, params Type[] components) : this(name, new Transform())
		{
			foreach (Type t in components) AddComponent(t);
			Activated(null);
		}
		internal GameObject(string name, Transform t)
		{
			this.name = name;
			Attach(t);
			all.Add(this);
		}
		internal void Attach(Component c)
		{
			c.gameObject = this;
			if (c is Transform)
			{
				Transform old = transform;
				transform = (Transform)c;
				components.Insert(0, c);
				if (old != null)
				{
					components.Remove(old);
					old.MoveTo(transform);
				}
			}
			else components.Add(c);
		}
		internal void SetActiveRaw(bool v) { _activeSelf = v; }

		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !_activeSelf) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			Activated(null);
		}
		// Brings the lifecycle of this hierarchy in line with activeInHierarchy.
		internal void Activated(Component only)
		{
			bool now = activeInHierarchy;
			if (now != wasActive || only != null)
			{
				if (only == null) wasActive = now;
				foreach (Component c in components.ToArray())
					if ((only == null || c == only) && c is Behaviour) ((Behaviour)c).Refresh(now);
			}
			if (only == null)
				foreach (Transform t in transform.children.ToArray()) t.gameObject.Activated(null);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			Activated(c);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return transform.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		/// <summary>
		/// There is no activity check here, so an inactive GameObject still gets the call, while
		/// Unity sends no messages to inactive objects.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = Behaviour.FindMethod(c.GetType(), method, value);
				if (m == null) continue;
				found = true;
				Behaviour.Call(c, m, value);
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}


		internal void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform t in transform.children.ToArray()) t.gameObject.DestroyNow();
			bool active = activeInHierarchy;
			foreach (Component c in components.ToArray())
				if (c is Behaviour) ((Behaviour)c).Destroyed(active);
			foreach (Component c in components) c.destroyed = true;
			transform.SetParentRaw(null);
			destroyed = true;
			all.Remove(this);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		GameObject _go;
		public GameObject gameObject { get { return _go; } internal set { _go = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] r = GetComponentsInChildren<T>(includeInactive);
			return r.Length > 0 ? r[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect(transform, includeInactive, r);
			return r.ToArray();
		}
		static void Collect<T>(Transform t, bool inactive, List<T> r)
		{
			if (!inactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (c is T && !c.destroyed) r.Add((T)(object)c);
			foreach (Transform ch in t.children) Collect(ch, inactive, r);
		}
		/// <summary>
		/// Inactive parents are searched too here; Unity's GetComponentInParent without
		/// includeInactive returns only components on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, null, options); }
		internal void DestroyNow()
		{
			if (destroyed) return;
			if (this is Transform) { gameObject.DestroyNow(); return; }
			if (this is Behaviour) ((Behaviour)this).Destroyed(gameObject.activeInHierarchy);
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started, running;
		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; Refresh(gameObject.activeInHierarchy); }
		}
		public bool isActiveAndEnabled { get { return running; } }

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, object arg)
		{
			string key = t.FullName + ":" + name + ":" + (arg == null ? 0 : 1);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				foreach (MethodInfo c in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (c.Name != name) continue;
					int n = c.GetParameters().Length;
					if (n == (arg == null ? 0 : 1) || (arg == null && n == 1 && !c.GetParameters()[0].ParameterType.IsValueType)) { m = c; break; }
				}
			methods[key] = m;
			return m;
		}
		internal static void Call(object target, MethodInfo m, object arg)
		{
			object r;
			try { r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
			if (r is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)r);
		}
		internal bool Invoke(string name)
		{
			MethodInfo m = FindMethod(GetType(), name, null);
			if (m == null || m.GetParameters().Length != 0) return false;
			Call(this, m, null);
			return true;
		}
		internal void Refresh(bool hierarchyActive)
		{
			if (destroyed) return;
			if (hierarchyActive && !awoken)
			{
				awoken = true;
				EngineLoop.behaviours.Add(this);
				Invoke("Awake");
				if (destroyed) return;
			}
			bool run = hierarchyActive && _enabled;
			if (run == running) return;
			running = run;
			if (run) Invoke("OnEnable");
			else { if (this is MonoBehaviour) ((MonoBehaviour)this).StopAllCoroutines(); Invoke("OnDisable"); }
		}
		internal void Destroyed(bool wasActive)
		{
			if (destroyed) return;
			if (running) { running = false; if (this is MonoBehaviour) ((MonoBehaviour)this).StopAllCoroutines(); Invoke("OnDisable"); }
			if (awoken) Invoke("OnDestroy");
			EngineLoop.behaviours.Remove(this);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();
		/// <summary>
		/// The routine starts even on an inactive GameObject here; Unity refuses with an error in
		/// that case.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.MoveNext();
			return c;
		}
		public void StopCoroutine(Coroutine c) { if (c != null) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }
		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
