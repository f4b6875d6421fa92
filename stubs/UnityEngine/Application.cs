// Stand-in for the Unity engine: Application, Resources, SceneManager, Screen, Input, SystemInfo and their enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum KeyCode { None = 0, Home = 278 }

	public static class Application
	{
		/// <summary>
		/// Both paths are the working directory, and platform is fixed to LinuxPlayer whatever the
		/// host runs on.
		/// </summary>
		public static string dataPath = Environment.CurrentDirectory;
		public static string persistentDataPath = Environment.CurrentDirectory;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string version = "1.0";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Only prints the URL and opens nothing.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			var op = new AsyncOperation();
			Engine.RequestLoad(index, op);
			return op;
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			var prefab = Engine.Prefab(path);
			if (prefab != null) return systemTypeInstance.IsInstanceOfType(prefab) ? prefab : null;
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || systemTypeInstance.IsAbstract) return null;
			// Unity returns null when no asset exists at a path. This stub instead creates an
			// instance of any concrete type other than Object or GameObject, and reuses it for the
			// same type and path.
			if (!cache.TryGetValue((systemTypeInstance, path), out var asset) || !asset)
				cache[(systemTypeInstance, path)] = asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
			asset.name = path;
			return asset;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size that never follows a real window.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly Dictionary<KeyCode, int> pressed = new Dictionary<KeyCode, int>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && pressed[key] == Time.frameCount; }
		public static void SetKey(KeyCode key, bool down) { if (!down) held.Remove(key); else if (held.Add(key)) pressed[key] = Time.frameCount + 1; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Desktop"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex, null); }
	}
}
