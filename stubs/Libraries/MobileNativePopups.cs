// Stand-in for Mobile Native Popups: an alert dialog is printed and stays open until the host answers it.
using System;
using UnityEngine;

namespace TheNextFlow.UnityPlugins
{
	public static class MobileNativePopups
	{
		static string[] buttons;
		static Action[] actions;

		public static string OpenDialog { get; private set; }

		/// <summary>
		/// No native dialog appears. The text is only logged, and a callback runs only when the
		/// host calls Answer with a button label (any case) or a button index.
		/// </summary>
		public static void OpenAlertDialog(string title, string message, string cancel, Action onCancel)
		{
			Open(title, message, new[] { cancel }, new[] { onCancel });
		}

		public static void OpenAlertDialog(string title, string message, string accept, string cancel, Action onAccept, Action onCancel)
		{
			Open(title, message, new[] { accept, cancel }, new[] { onAccept, onCancel });
		}

		static void Open(string title, string message, string[] labels, Action[] callbacks)
		{
			buttons = labels;
			actions = callbacks;
			OpenDialog = (string.IsNullOrEmpty(title) ? "" : title + ": ") + message + " [" + string.Join("] [", labels) + "]";
			Debug.Log("Dialog: " + OpenDialog);
		}

		public static void Answer(string button)
		{
			if (OpenDialog == null) return;
			int i = Array.FindIndex(buttons, b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
			if (i < 0 && (!int.TryParse(button, out i) || i < 0 || i >= buttons.Length)) return;
			Action callback = actions[i];
			OpenDialog = null;
			if (callback != null) callback();
		}
	}
}
