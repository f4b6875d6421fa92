// Replacement for PlayerPrefsX: ints and bools (stored as 0/1) over PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
	public static int GetInt(string name, int defaultValue)
	{
		return PlayerPrefs.GetInt(name, defaultValue);
	}

	public static bool GetBool(string name, bool defaultValue)
	{
		return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue;
	}

	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}
}
