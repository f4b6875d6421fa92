// Stand-in for the Unity engine: the player loop (scene graph, lifecycle, frames, scene loads) driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour mb; public string name; public double due; public float rate; public bool dead; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static int assetDepth, pendingScene = -1;
		static AsyncOperation pendingOp;

		public static bool Building { get; private set; }
		public static int SceneIndex { get; private set; } = -1;
		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }
		internal static bool AssetMode { get { return assetDepth > 0; } }

		public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

		internal static GameObject Prefab(string path)
		{
			if (prefabs.TryGetValue(path, out var go) && go) return go;
			if (!prefabBuilders.TryGetValue(path, out var build)) return null;
			assetDepth++;
			try { go = build(); }
			finally { assetDepth--; }
			return prefabs[path] = go;
		}

		internal static List<GameObject> All()
		{
			var list = new List<GameObject>();
			foreach (var r in roots.ToArray()) Collect(r.transform, list);
			return list;
		}
		static void Collect(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (var c in t.children) Collect(c, list);
		}
		static IEnumerable<MonoBehaviour> Behaviours() { return All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

		public static void LoadScene(int buildIndex)
		{
			foreach (var r in roots.ToArray()) if (!r.keep) DestroyNow(r);
			SceneIndex = buildIndex;
			Building = true;
			// For an index that was never registered, the KeyNotFoundException is only logged,
			// after the old roots are already destroyed. Unity instead refuses the load and keeps
			// the current scene.
			try { scenes[buildIndex](); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Building = false; }
			foreach (var r in roots.ToArray()) Refresh(r);
		}
		internal static void RequestLoad(int buildIndex, AsyncOperation op) { pendingScene = buildIndex; pendingOp = op; }

		public static void Frame(float dt)
		{
			Time.Advance(dt);
			var starts = pendingStart.ToArray();
			pendingStart.Clear();
			foreach (var mb in starts)
			{
				mb.startQueued = false;
				if (mb.isOn && !mb.started) { mb.started = true; Call(mb, "Start"); }
			}
			foreach (var mb in Behaviours()) if (mb.isOn && mb.started) Call(mb, "Update");
			foreach (var i in invokes.ToArray())
				while (!i.dead && i.due <= Time.timeD)
				{
					if (i.mb.destroyed) { i.dead = true; break; }
					if (i.rate > 0f) i.due += i.rate; else i.dead = true;
					if (!Call(i.mb, i.name)) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
				}
			invokes.RemoveAll(i => i.dead);
			foreach (var c in routines.ToArray()) if (!c.done && c.Ready) c.Run();
			routines.RemoveAll(c => c.done);
			foreach (var mb in Behaviours()) if (mb.isOn && mb.started) Call(mb, "LateUpdate");
			for (int i = 0; i < destroyQueue.Count; i++)
				if (destroyQueue[i].Value <= Time.timeD) { DestroyNow(destroyQueue[i].Key); destroyQueue.RemoveAt(i--); }
			if (pendingScene >= 0)
			{
				int scene = pendingScene; var op = pendingOp;
				pendingScene = -1; pendingOp = null;
				LoadScene(scene);
				if (op != null) op.isDone = true;
			}
		}

		public static void Pause(bool paused)
		{
			foreach (var mb in Behaviours()) if (mb.gameObject.Live && mb.awoken) Call(mb, "OnApplicationPause", paused, true);
		}

		public static void Quit()
		{
			foreach (var mb in Behaviours()) if (mb.gameObject.Live && mb.awoken) Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void Reset()
		{
			foreach (var go in All()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			roots.Clear(); invokes.Clear(); routines.Clear(); pendingStart.Clear(); destroyQueue.Clear(); prefabs.Clear();
			Resources.cache.Clear();
			pendingScene = -1; pendingOp = null; SceneIndex = -1; Building = false; assetDepth = 0;
			Time.Reset();
			PlayerPrefs.Reload();
			EventSystems.EventSystem.current = null;
		}

		internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t)); }

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed || obj.dying) return;
			if (obj is GameObject go)
			{
				var tree = new List<GameObject>();
				Collect(go.transform, tree);
				foreach (var g in tree) g.dying = true;
				foreach (var g in tree) foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray()) Sync(mb);
				foreach (var g in tree) foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray()) if (mb.awoken) Call(mb, "OnDestroy");
				go.transform.Detach();
				foreach (var g in tree) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			}
			else if (obj is Component c)
			{
				// Destroying a Transform is silently ignored here. Unity refuses it too, but logs
				// an error.
				if (c is Transform) return;
				c.dying = true;
				if (c is MonoBehaviour mb) { Sync(mb); if (mb.awoken) Call(mb, "OnDestroy"); }
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		internal static void Refresh(GameObject go)
		{
			if (Building) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) Sync(mb);
			foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Sync(MonoBehaviour mb)
		{
			if (Building || mb.destroyed) return;
			bool live = mb.gameObject.Live && !mb.dying;
			if (live && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); live = mb.gameObject.Live && !mb.dying; }
			bool on = live && mb.enabledField;
			if (on && !mb.isOn)
			{
				mb.isOn = true;
				if (!mb.started && !mb.startQueued) { mb.startQueued = true; pendingStart.Add(mb); }
				Call(mb, "OnEnable");
			}
			else if (!on && mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
			if (!live) foreach (var c in routines) if (ReferenceEquals(c.owner, mb)) c.done = true;
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
		{
			var m = FindMethod(mb.GetType(), name, hasArg);
			if (m == null) return false;
			try
			{
				var p = m.GetParameters();
				if (p.Length == 1 && arg is IConvertible && !p[0].ParameterType.IsInstanceOfType(arg) && p[0].ParameterType.IsPrimitive) arg = Convert.ChangeType(arg, p[0].ParameterType);
				var r = m.Invoke(mb, p.Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			var key = (type, name, hasArg);
			if (methods.TryGetValue(key, out var found)) return found;
			for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToArray();
				found = all.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
			}
			return methods[key] = found;
		}
	}
}
