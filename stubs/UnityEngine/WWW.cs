// Stand-in for the Unity engine: WWW, synchronous (file:// and jar:file://...!/assets/NAME from disk, http(s) fetched).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		/// <summary>
		/// Always true because the constructor blocks; Unity's WWW reports false while the download
		/// runs.
		/// </summary>
		public bool isDone { get { return true; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			try
			{
				int apk = url.IndexOf("!/assets/", StringComparison.Ordinal);
				if (url.StartsWith("jar:file://") && apk >= 0) bytes = File.ReadAllBytes(Path.Combine(Application.dataPath, url.Substring(apk + 9)));
				else if (url.StartsWith("file://")) bytes = File.ReadAllBytes(url.Substring(7));
				else
					using (var client = new HttpClient())
						bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
			}
			catch (Exception e) { error = e.Message; }
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
