// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in succeeds with the user id and token it has been given (from the settings file), else reports cancelled; no dialog is shown and nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.Text;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public class AccessToken
	{
		internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
		{
			TokenString = tokenString;
			UserId = userId;
			Permissions = new List<string>(permissions);
		}

		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }
	}

	class Result : ILoginResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; }

		internal static Result Cancel() { return new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" }; }
	}

	public static class FB
	{
		// The account that sign-in answers with, told by whoever reads the settings file. With either unset, every
		// sign-in reports cancelled.
		public static string StandInUserId;
		public static string StandInToken;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		// Signs in as the given account, with the permissions asked for added to any it already holds.
		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Result r;
			if (string.IsNullOrEmpty(StandInUserId) || string.IsNullOrEmpty(StandInToken)) r = Result.Cancel();
			else
			{
				List<string> granted = new List<string>();
				AccessToken old = AccessToken.CurrentAccessToken;
				if (old != null && old.UserId == StandInUserId) granted.AddRange(old.Permissions);
				if (permissions != null)
					foreach (string p in permissions)
						if (!granted.Contains(p)) granted.Add(p);
				AccessToken token = new AccessToken(StandInToken, StandInUserId, granted);
				AccessToken.CurrentAccessToken = token;
				r = new Result
				{
					RawResult = "{\"user_id\":" + Quote(token.UserId) + ",\"access_token\":" + Quote(token.TokenString)
						+ ",\"granted_permissions\":" + Quote(string.Join(",", granted)) + "}",
				};
			}
			if (callback != null) callback(r);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		// Share and invite dialogs have no one to answer them: they report cancelled.
		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IResult> callback)
		{
			if (callback != null) callback(Result.Cancel());
		}

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IResult> callback)
		{
			if (callback != null) callback(Result.Cancel());
		}

		// Graph queries about the signed-in user: "me/permissions" lists the token's permissions; other queries (the
		// friend list among them, which the game server holds) answer an empty list.
		public static void API(string query, HttpMethod method, FacebookDelegate<IResult> callback)
		{
			Result r;
			AccessToken token = AccessToken.CurrentAccessToken;
			if (token == null) r = new Result { Error = "An active access token must be used to query information about the current user." };
			else
			{
				StringBuilder sb = new StringBuilder("{\"data\":[");
				if (query == "me/permissions")
				{
					bool first = true;
					foreach (string p in token.Permissions)
					{
						if (!first) sb.Append(',');
						first = false;
						sb.Append("{\"permission\":").Append(Quote(p)).Append(",\"status\":\"granted\"}");
					}
				}
				sb.Append("]}");
				r = new Result { RawResult = sb.ToString() };
			}
			if (callback != null) callback(r);
		}

		static string Quote(string s)
		{
			return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}
	}
}
