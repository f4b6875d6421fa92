// Stand-in for the Unity engine: UnityEngine.Object (fake null, Instantiate, Destroy, Find).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed, dying;

		public virtual string name { get { return _name; } set { _name = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return (o == null && this == null) || ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original) { return Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, position, rotation); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, null, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.QueueDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(System.Type type)
		{
			var list = new List<Object>();
			foreach (var go in Engine.All())
				if (go.Live)
				{
					if (type.IsInstanceOfType(go)) list.Add(go);
					list.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
				}
			return list.ToArray();
		}

		static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new System.ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			// Non-scene objects get a shallow MemberwiseClone, so reference fields stay shared
			// with the original; Unity copies an asset such as a ScriptableObject through
			// serialization, deep-copying its serializable fields.
			if (src == null) { var copy = (Object)original.MemberwiseClone(); copy.destroyed = copy.dying = false; return copy; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			var t = root.transform;
			t.Attach(parent);
			if (parent != null) { t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; }
			else { t.position = position ?? src.transform.position; t.rotation = rotation ?? src.transform.rotation; }
			foreach (var pair in map.ToArray()) if (pair.Value is Component c && !(c is Transform)) CopyFields((Object)pair.Key, c, map);
			Engine.Refresh(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.activeSelfField = src.activeSelfField;
			map[src] = go;
			var st = (RectTransform)src.transform; var t = (RectTransform)go.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			t.sizeDelta = st.sizeDelta; t.offsetMin = st.offsetMin; t.offsetMax = st.offsetMax;
			foreach (var c in src.components)
				if (!(c is Transform))
				{
					var n = (Component)System.Activator.CreateInstance(c.GetType(), true);
					n.gameObject = go;
					if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabledField;
					go.components.Add(n);
					map[c] = n;
				}
			foreach (Transform child in st) CloneTree(child.gameObject, map).transform.Attach(t);
			return go;
		}

		static readonly BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Unity copies what it serializes: public or [SerializeField] fields of scripts, all state of engine components.
		// References into the cloned tree (also in arrays, lists, listeners and their closures) point at the clones.
		static void CopyFields(Object from, Component to, Dictionary<object, object> map)
		{
			for (var type = from.GetType(); type != typeof(Behaviour) && type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				bool engine = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
				foreach (var f in type.GetFields(All))
					if (!f.IsInitOnly && !f.IsDefined(typeof(System.NonSerializedAttribute)) && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
						f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object o) return o != null && map.TryGetValue(o, out var n) ? n : v;
			if (v != null && map.TryGetValue(v, out var seen)) return seen;
			if (v is System.Array a)
			{
				var copy = (System.Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)System.Activator.CreateInstance(v.GetType());
				foreach (var e in list) copy.Add(Remap(e, map));
				return copy;
			}
			// Runtime listeners added with AddListener are carried into the clone here; Unity
			// serializes only persistent calls, so a clone made by Unity starts without them.
			if (v is UnityEventBase ev) return ev.Clone(d => (System.Delegate)Remap(d, map));
			if (v is System.Delegate d && d.Target != null && d.GetInvocationList().Length == 1)
			{
				var target = Remap(d.Target, map);
				return ReferenceEquals(target, d.Target) ? d : System.Delegate.CreateDelegate(d.GetType(), target, d.Method);
			}
			if (v != null && v.GetType().Name.StartsWith("<>c__DisplayClass"))
			{
				var closure = map[v] = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				foreach (var f in v.GetType().GetFields(All)) f.SetValue(closure, Remap(f.GetValue(v), map));
				return closure;
			}
			// Any other value, such as a dictionary or a plain class instance, is copied by
			// reference, so original and clone share it; Unity skips dictionaries and deep-copies
			// [Serializable] class fields.
			return v;
		}
	}
}
