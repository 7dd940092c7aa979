// Stands in for the Facebook SDK (Facebook.Unity): init succeeds, never logged in; logins and API posts answer an error.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public enum HttpMethod { POST }

	public interface IResult
	{
		string Error { get; }
	}

	class FailedResult : IResult
	{
		public string Error { get; set; }
	}

	public static class FB
	{
		public static bool IsLoggedIn { get { return false; } }

		public static void Init(Action onInitComplete = null, Action<bool> onHideUnity = null, string authResponse = null)
		{
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, Action<IResult> callback = null)
		{
			// Permissions are ignored and the callback runs inside this call. The real SDK answers
			// after its login flow.
			if (callback != null) callback(new FailedResult { Error = "Login failed: not available" });
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, Action<IResult> callback = null)
		{
			if (callback != null) callback(new FailedResult { Error = "Login failed: not available" });
		}

		public static void API(string query, HttpMethod method, Action<IResult> callback, WWWForm formData)
		{
			if (callback != null) callback(new FailedResult { Error = "Not logged in" });
		}
	}
}
