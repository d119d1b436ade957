// Stand-ins for Prime31's plug-ins (a sign-in service and a billing service, not rebuilt).
// Play Games signs a local player in and keeps each board's best score. Billing answers unpaid:
// a purchase fails and the inventory holds nothing, unless a test sets answersPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;
		static Dictionary<string, long> best = new Dictionary<string, long>();
		/// <summary>Raised when a sign-in succeeds.</summary>
		public static event Action signedInEvent;

		public static bool isSignedIn() => signedIn;

		public static void authenticate()
		{
			signedIn = true;
			Debug.Log("Play Games: signed in");
			signedInEvent?.Invoke();
		}

		public static void signOut()
		{
			signedIn = false;
			Debug.Log("Play Games: signed out");
		}

		public static void submitScore(string leaderboardId, long score)
		{
			best[leaderboardId] = Math.Max(score, best.GetValueOrDefault(leaderboardId));
			Debug.Log("Play Games: score " + score + " on " + leaderboardId);
		}

		public static void showLeaderboard(string leaderboardId) => Debug.Log("Play Games: leaderboard " + leaderboardId + ", best " + best.GetValueOrDefault(leaderboardId));
		public static void showAchievements() => Debug.Log("Play Games: achievements");
		public static void unlockAchievement(string achievementId, bool showsCompletionNotification) => Debug.Log("Play Games: achievement " + achievementId + " unlocked");
	}
}

public class GooglePurchase { public string productId; }
public class GoogleSkuInfo { public string productId, price; }

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	/// <summary>Only a test sets this: then a purchase succeeds and stays owned until consumed.</summary>
	public static bool answersPaid;
	static List<string> owned = new List<string>();

	public static void init(string publicKey) => Debug.Log("Billing: init");

	public static void purchaseProduct(string sku)
	{
		if (!answersPaid)
		{
			GoogleIABManager.purchaseFailedEvent?.Invoke("Billing: " + sku + " not paid", 1);
			return;
		}
		owned.Add(sku);
		GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("Billing: inventory asked");
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned.ConvertAll(s => new GooglePurchase { productId = s }), new List<GoogleSkuInfo>());
	}

	public static void consumeProduct(string sku)
	{
		if (owned.Remove(sku)) GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else GoogleIABManager.consumePurchaseFailedEvent?.Invoke(sku + " is not owned");
	}
}
