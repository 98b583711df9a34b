// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): initialises, is never logged in; dialogs answer cancelled, Graph calls answer "not logged in".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}

	public sealed class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }
	}

	public static class FB
	{
		const string NotLoggedIn = "not logged in";

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		/// <summary>
		/// Does nothing here; the SDK's ActivateApp logs an app activation event.
		/// </summary>
		public static void ActivateApp() { }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			if (callback != null) callback(FacebookResult.CancelledResult());
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			if (callback != null) callback(FacebookResult.CancelledResult());
		}

		/// <summary>
		/// Empty here, while the SDK's LogOut clears the current access token.
		/// </summary>
		public static void LogOut() { }

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			if (callback != null) callback(FacebookResult.FailedResult(NotLoggedIn));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
		{
			if (callback != null) callback(FacebookResult.FailedResult(NotLoggedIn));
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
			IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
			FacebookDelegate<IAppRequestResult> callback = null)
		{
			if (callback != null) callback(FacebookResult.CancelledResult());
		}

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "",
			string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			if (callback != null) callback(FacebookResult.CancelledResult());
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				if (callback != null) callback(FacebookResult.CancelledResult());
			}
		}
	}
}
