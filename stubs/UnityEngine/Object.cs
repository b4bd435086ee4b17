// Stand-in for Unity's object model: Object, Component, Behaviour, MonoBehaviour, GameObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[SerializeField] string m_Name = "";
		internal bool destroyed;

		public string name
		{
			get => this is Component c ? c.gameObject?.m_Name : m_Name;
			set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
		}

		/// <summary>
		/// Ids are the runtime identity hash, which two live objects can share, unlike Unity, whose
		/// instance ids are unique.
		/// </summary>
		public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().Name + ")";

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		/// <summary>A destroyed object equals null.</summary>
		public static bool operator ==(Object x, Object y) => Alive(x) || Alive(y) ? ReferenceEquals(x, y) : true;
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => Alive(exists);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
		public override int GetHashCode() => GetInstanceID();

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, Quaternion.identity);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => EngineLoop.ScheduleDestroy(obj, t);
		public static void DestroyObject(Object obj, float t) => Destroy(obj, t);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object =>
			EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

		/// <summary>Copies the tree with its components; references inside the copied tree point into the copy.</summary>
		static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// A loose Object such as an asset is copied shallowly here, so its reference fields
			// stay shared with the original; Unity's Instantiate copies its serialized fields.
			if (src == null)
				return (Object)original.MemberwiseClone();
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, map);
			copy.name = src.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation;
			}
			else
			{
				copy.transform.localPosition = src.transform.position;
				copy.transform.localRotation = src.transform.rotation;
			}
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, pair.Value, map);
			EngineLoop.Register(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name, false) { layer = src.layer, tag = src.tag };
			dst.active = src.active;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform))
					map[c] = dst.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentRef = dst.transform;
				dst.transform.children.Add(cc.transform);
			}
			return dst;
		}

		/// <summary>Copies what Unity serializes: public or [SerializeField] fields, not delegates.</summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case string _: return v;
				case Array a:
					var na = (Array)a.Clone();
					if (!a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) nl.Add(CopyValue(e, map));
					return nl;
			}
			Type t = v.GetType();
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => transform.parentRef == null || GetComponent<T>() != null ? GetComponent<T>() : transform.parentRef.GetComponentInParent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
		public void BroadcastMessage(string methodName, object parameter = null) => go.BroadcastMessage(methodName, parameter);
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken, live, started;
		public bool enabled
		{
			get => m_Enabled;
			set { m_Enabled = value; EngineLoop.RefreshOne(this); }
		}
		public bool isActiveAndEnabled => m_Enabled && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value);
			object[] args = m?.GetParameters().Length == 1 ? new[] { value } : null;
			return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { routine = routine, methodName = methodName };
			coroutines.Add(co);
			EngineLoop.Advance(this, co);
			return co;
		}

		public void StopCoroutine(string methodName) => coroutines.RemoveAll(c => c.methodName == methodName);
		public void StopAllCoroutines() => coroutines.Clear();

		public void Invoke(string methodName, float time) => EngineLoop.invokes.Add((this, methodName, Time.time + time));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept, registered;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			if (register) EngineLoop.Register(this);
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parentRef == null || transform.parentRef.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			active = value;
			EngineLoop.Refresh(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(c => r.m_Type0.IsInstanceOfType(c))) AddComponent(r.m_Type0);
			Component comp = Attach((Component)Activator.CreateInstance(type, true));
			EngineLoop.Added(comp);
			return comp;
		}

		/// <summary>
		/// Compares the bare name only, unlike Unity, where a name holding '/' is followed as a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		/// <summary>Calls the named method on every MonoBehaviour of this active object, whatever its access.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy || !EngineLoop.Send(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A message that no object answers logs nothing here, unlike Unity, whose BroadcastMessage
		/// requires a receiver by default and logs an error.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter = null)
		{
			foreach (GameObject g in Tree().Where(g => g.activeInHierarchy).ToList())
				EngineLoop.Send(g, methodName, parameter);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;
		internal Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

		public Vector3 position
		{
			get => parentRef == null ? m_LocalPosition : parentRef.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentRef == null ? m_LocalRotation : parentRef.rotation * m_LocalRotation;
			set => m_LocalRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentRef == null ? m_LocalScale : Vector3.Scale(parentRef.lossyScale, m_LocalScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.World ? translation : TransformDirection(translation);

		public Transform parent { get => parentRef; set => SetParent(value); }
		public Transform root => parentRef == null ? this : parentRef.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
				if ((t = t?.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentRef?.children.Remove(this);
			parentRef = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
			}
			EngineLoop.Refresh(gameObject);
		}
	}
}
