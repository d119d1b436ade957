/*
 * Keeps one rewarded-video ad, reached through the static mee set in Awake. Each reward counts
 * down the video count of the character on the upgrade page, unlocks it at zero and refreshes the
 * page.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour 
{
		public static GoogleMobileAdsDemoScript mee;
		private RewardBasedVideoAd rewardBasedVideo;

		void Awake()
		{
				mee=this;
				rewardBasedVideo=new RewardBasedVideoAd();
				rewardBasedVideo.OnAdRewarded+=HandleRewardBasedVideoRewarded;
		}

		public void ShowRewardBasedVideo()
		{
				rewardBasedVideo.Show();
		}

		void HandleRewardBasedVideoRewarded(object sender,Reward args)
		{
				if(Upgradepage.Checkvideoreward!="Unlockreward" || !Upgradepage.Obj)
				{
						return;
				}

				// Each reward counts the shown character's number down; at 0 it is unlocked.
				int _Charnumber=Upgradepage.Obj._count;
				// A _count of 2 or 3 picks its own key; any other value, such as 4 for the fifth
				// character, uses Charcount_4.
				string _Countkey=_Charnumber==2?Menupage.Charcount_2:_Charnumber==3?Menupage.Charcount_3:Menupage.Charcount_4;
				PlayerPrefs.SetInt(_Countkey,PlayerPrefs.GetInt(_Countkey)-1);

				if(PlayerPrefs.GetInt(_Countkey)<=0)
				{
						Upgradepage.Obj.Unlockcharnow(_Charnumber);
				}
				Upgradepage.Obj.Checkcharnow();
		}
}
