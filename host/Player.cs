// The start: does the Unity player's part. Makes the data folder, registers the scenes and prefabs built in
// code, runs frames and takes a player's taps as calls (Program.cs reads them as typed commands).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// Each simulated frame advances 1/30 s; Wait and the commands count time in these steps.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	/// <summary>
	/// This is the folder beside the executable that holds the plist and the SQL script.
	/// </summary>
	public static string Assets = Path.Combine(AppContext.BaseDirectory, "Assets");

	public static void Start(string dataFolder)
	{
		// The folder must exist before the paths point at it and the database is written there.
		Directory.CreateDirectory(dataFolder);
		Engine.Reset();
		Application.dataPath = dataFolder;
		Application.persistentDataPath = dataFolder;
		// Prefs are reloaded only after both data paths point at the new folder.
		PlayerPrefs.Reload();
		string db = Path.Combine(dataFolder, GameConstan.dataName);
		// The database is built only when the file is absent, so a second run on the same folder
		// keeps its progress.
		if (!File.Exists(db))
			MakeDatabase(db);
		PlayerPrefs.SetString(GameConstan.PATH_PLIST, "file://" + Path.Combine(Assets, "HamburgerKC.plist"));
		// Scenes have to be registered before scene 1, the menu, can load; one frame then runs its
		// start-up.
		Scenes.Register();
		Engine.LoadScene(1);
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// The whole SQL script runs as one command. Pooling is off so no pooled connection stays open
	/// on the file after the using block.
	/// </summary>
	public static void MakeDatabase(string db)
	{
		using (var conn = new SqliteConnection("Data Source=" + db + ";Pooling=False"))
		{
			conn.Open();
			var cmd = conn.CreateCommand();
			cmd.CommandText = File.ReadAllText(Path.Combine(Assets, "HamburgerKC.sql"));
			cmd.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// Frames run until the summed time reaches the target. The 0.0001 margin absorbs float
	/// rounding so that wait 1 runs 30 frames, not 31. wait 0.05 runs 2 frames (t = 0 and 0.033),
	/// and wait 0 runs none.
	/// </summary>
	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds - 0.0001f; t += FrameTime)
			Engine.Frame(FrameTime);
	}

	/// <summary>
	/// A path matches whole or as a suffix starting at a name boundary. So "btnPlay" matches both
	/// "Canvas/btnPlay" and "Canvas/LevelScreen/btnPlay", while "Level1" never matches "Level10".
	/// The first active match in depth-first order wins; otherwise the first hidden one is
	/// returned, and with no match it throws.
	/// </summary>
	public static GameObject Find(string path)
	{
		GameObject found = null;
		foreach (var go in All())
		{
			string p = PathOf(go);
			if (p == path || p.EndsWith("/" + path))
			{
				if (go.activeInHierarchy)
					return go;
				found = found ?? go;
			}
		}
		if (found == null)
			throw new ArgumentException("no object " + path);
		return found;
	}

	// Unity sends no event to a hidden object.
	static GameObject Shown(string path)
	{
		var go = Find(path);
		if (!go.activeInHierarchy)
			throw new ArgumentException("hidden object " + path);
		return go;
	}

	/// <summary>
	/// Down, up and click each go to the nearest handler on the object or its parents. Tapping a
	/// button's child text therefore clicks the button. onClick is called directly and only while
	/// the Button is enabled. Exceptions from handlers are logged so the command still finishes its
	/// frame.
	/// </summary>
	public static void Tap(string path)
	{
		var go = Shown(path);
		Input.mousePosition = go.transform.position;
		EventSystem.current.currentSelectedGameObject = go;
		var data = new PointerEventData(EventSystem.current) { position = go.transform.position, pointerPress = go };
		Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
		Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
		Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
		var button = Handler<Button>(go);
		if (button != null && button.enabled)
			Catch(() => button.onClick.Invoke());
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// Events follow a real drag. Down and begin-drag happen at the source. The position then moves
	/// to the target for drag, exit and drop, and end-drag and up go back to the source with the
	/// target's position. pointerEnter is set before the drop, so drop handlers can see where the
	/// item landed.
	/// </summary>
	public static void Drag(string path, string to)
	{
		var go = Shown(path);
		var target = Shown(to);
		EventSystem.current.currentSelectedGameObject = go;
		var data = new PointerEventData(EventSystem.current) { position = go.transform.position, pressPosition = go.transform.position, pointerPress = go, pointerDrag = go };
		Input.mousePosition = data.position;
		Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
		Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
		Input.mousePosition = data.position = target.transform.position;
		Send<IDragHandler>(go, h => h.OnDrag(data));
		Send<IPointerExitHandler>(go, h => h.OnPointerExit(data));
		data.pointerEnter = target;
		Send<IDropHandler>(target, h => h.OnDrop(data));
		Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
		Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// Unlike Tap, a hidden slider is accepted. An object without a Slider throws
	/// NullReferenceException.
	/// </summary>
	public static void Set(string path, float value)
	{
		Find(path).GetComponent<Slider>().value = value;
		Engine.Frame(FrameTime);
	}

	public static void Dialog(string button)
	{
		MobileNativePopups.Answer(button);
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// No frame runs while paused; Resume runs one to let the game react.
	/// </summary>
	public static void Pause()
	{
		Engine.Pause(true);
	}

	public static void Resume()
	{
		Engine.Pause(false);
		Engine.Frame(FrameTime);
	}

	public static void Quit()
	{
		Engine.Quit();
	}

	/// <summary>
	/// Any open native dialog is listed first, then either every root's tree or only the subtree
	/// found at path.
	/// </summary>
	public static string Show(string path = null)
	{
		var sb = new StringBuilder();
		if (MobileNativePopups.OpenDialog != null)
			sb.AppendLine("dialog: " + MobileNativePopups.OpenDialog);
		var roots = path == null ? Engine.Roots.ToList() : new List<GameObject> { Find(path) };
		foreach (var root in roots)
			Show(root.transform, 0, sb);
		return sb.ToString();
	}

	/// <summary>
	/// Hidden objects and all their children are left out. A line holds an indent of two spaces per
	/// depth, then the name, quoted text, [sprite], fill when below 1 and slider value with two
	/// decimals, e.g. '  txtCoins "120"'.
	/// </summary>
	static void Show(Transform t, int depth, StringBuilder sb)
	{
		if (!t.gameObject.activeSelf)
			return;
		sb.Append(' ', depth * 2).Append(t.name);
		var text = t.GetComponent<Text>();
		if (text != null)
			sb.Append(" \"").Append(text.text).Append('"');
		var image = t.GetComponent<Image>();
		if (image != null && image.sprite != null)
			sb.Append(" [").Append(image.sprite.name).Append(']');
		if (image != null && image.fillAmount < 1)
			sb.Append(" fill ").Append(image.fillAmount.ToString("0.00"));
		var slider = t.GetComponent<Slider>();
		if (slider != null)
			sb.Append(" value ").Append(slider.value.ToString("0.00"));
		sb.AppendLine();
		foreach (Transform child in t)
			Show(child, depth + 1, sb);
	}

	/// <summary>
	/// Depth-first preorder, hidden objects included. Roots are pushed reversed and children
	/// last-to-first so both pop in their original order.
	/// </summary>
	public static IEnumerable<GameObject> All()
	{
		var stack = new Stack<Transform>(Engine.Roots.Select(g => g.transform).Reverse());
		while (stack.Count > 0)
		{
			var t = stack.Pop();
			yield return t.gameObject;
			for (int i = t.childCount - 1; i >= 0; i--)
				stack.Push(t.GetChild(i));
		}
	}

	public static string PathOf(GameObject go)
	{
		string p = go.name;
		for (var t = go.transform.parent; t != null; t = t.parent)
			p = t.name + "/" + p;
		return p;
	}

	/// <summary>
	/// The nearest MonoBehaviour implementing T wins, searching from the object up through its
	/// parents.
	/// </summary>
	static T Handler<T>(GameObject go) where T : class
	{
		for (var t = go.transform; t != null; t = t.parent)
		{
			var h = t.GetComponents<MonoBehaviour>().OfType<T>().FirstOrDefault();
			if (h != null)
				return h;
		}
		return null;
	}

	static void Send<T>(GameObject go, Action<T> call) where T : class
	{
		var h = Handler<T>(go);
		if (h != null)
			Catch(() => call(h));
	}

	static void Catch(Action call)
	{
		try { call(); }
		catch (Exception e) { Debug.LogException(e); }
	}
}
