// Stand-in for the rewarded-video ad SDK (an ad service, not rebuilt): a shown video plays to its end
// at once and raises its rewarded event.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs { }

	public class RewardBasedVideoAd
	{
		public event EventHandler<Reward> OnAdRewarded;

		public void Show()
		{
			Debug.Log("Rewarded video played");
			OnAdRewarded?.Invoke(this, new Reward());
		}
	}
}
