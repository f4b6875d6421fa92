// Replacement for Easy Save 2: "file?tag=name" values kept as tag=value lines in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
	public static void Save<T>(T value, string identifier)
	{
		string path, tag;
		Split(identifier, out path, out tag);
		Dictionary<string, string> values = Read(path);
		// Values are kept as invariant-culture text, so only types that Convert.ChangeType can
		// rebuild from a string load back, whereas Easy Save 2 also saves collections and Unity
		// types.
		values[tag] = Convert.ToString(value, CultureInfo.InvariantCulture);
		File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
	}

	public static T Load<T>(string identifier)
	{
		string path, tag, value;
		Split(identifier, out path, out tag);
		if (!Read(path).TryGetValue(tag, out value))
			throw new Exception("ES2: no tag '" + tag + "' in " + path);
		return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}

	public static bool Exists(string identifier)
	{
		string path, tag;
		Split(identifier, out path, out tag);
		return File.Exists(path) && (tag == null || Read(path).ContainsKey(tag));
	}

	static void Split(string identifier, out string path, out string tag)
	{
		int q = identifier.IndexOf("?tag=", StringComparison.Ordinal);
		path = Path.Combine(Application.persistentDataPath, q < 0 ? identifier : identifier.Substring(0, q));
		tag = q < 0 ? null : identifier.Substring(q + 5);
	}

	static Dictionary<string, string> Read(string path)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		if (File.Exists(path))
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		return values;
	}
}
