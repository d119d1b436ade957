// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): a local user signs in and posts.
// Login and Feed show a dialog: the game is told it is hidden before and shown again after.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);

	public class FBResult { public string Error; }

	public static class FB
	{
		public static bool IsLoggedIn;
		public static string UserId = "";
		static HideUnityDelegate onHide;

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			onHide = onHideUnity;
			onInitComplete();
		}

		static void Dialog(string shown, FacebookDelegate callback)
		{
			onHide?.Invoke(false);
			Debug.Log("Facebook: " + shown + ", timeScale " + Time.timeScale);
			onHide?.Invoke(true);
			callback?.Invoke(new FBResult());
		}

		public static void Login(string scope, FacebookDelegate callback)
		{
			IsLoggedIn = true;
			UserId = "local user";
			Dialog("signed in (" + scope + ")", callback);
		}

		public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
			string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
		{
			Dialog("posted \"" + linkDescription + "\" " + link, callback);
		}
	}
}
