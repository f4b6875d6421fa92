// Stand-in for the Facebook SDK: login grants what was asked at once; events and API calls are printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }
	public enum ShareDialogMode { AUTOMATIC, NATIVE, WEB, FEED }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IAppLinkResult : IResult { string TargetUrl { get; } }

	class Result : ILoginResult, IGraphResult, IAppLinkResult
	{
		public string Error { get { return null; } }
		public bool Cancelled { get { return false; } }
		public string TargetUrl { get { return null; } }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	public static class FB
	{
		/// <summary>
		/// Always true in this stub, whereas the SDK reports true only after FB.Init has finished.
		/// </summary>
		public static bool IsInitialized { get { return true; } }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void ActivateApp() { }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(permissions, callback);
		}

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			IEnumerable<string> granted = IsLoggedIn ? AccessToken.CurrentAccessToken.Permissions : Enumerable.Empty<string>();
			// Grants every requested permission at once and calls back synchronously, with no
			// dialog, unlike the SDK's asynchronous login.
			AccessToken.CurrentAccessToken = new AccessToken { Permissions = granted.Union(permissions ?? Enumerable.Empty<string>()).ToList() };
			if (callback != null) callback(new Result());
		}

		public static void LogOut() { AccessToken.CurrentAccessToken = null; }

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Debug.Log("FB.LogAppEvent " + logEvent + " " + valueToSum + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			// Only logs: no Graph request is sent, and the callback gets a result with no data and
			// no error.
			Debug.Log("FB.API " + method + " " + query + (formData == null ? "" : " " + string.Join(", ", formData.Select(p => p.Key + "=" + p.Value))));
			if (callback != null) callback(new Result());
		}

		public static class Mobile
		{
			public static ShareDialogMode ShareDialogMode { get; set; }

			public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
			{
				if (callback != null) callback(new Result());
			}
		}
	}
}
