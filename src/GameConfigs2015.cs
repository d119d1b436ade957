using UnityEngine;
using Prime31;

public class GameConfigs2015 
{
		// Set when a screen was asked for before sign-in; it shows once the sign-in succeeds.
		public static bool ShowAchievementsOnSignIn;
		public static bool ShowLeaderBoardsOnSignIn;

		static GameConfigs2015()
		{
				PlayGameServices.signedInEvent+=Signedinnow;
		}

		static void Signedinnow()
		{
				if(ShowAchievementsOnSignIn)
				{
						ShowAchievementsOnSignIn=false;
						PlayGameServices.showAchievements();
				}

				if(ShowLeaderBoardsOnSignIn)
				{
						ShowLeaderBoardsOnSignIn=false;
						PlayGameServices.showLeaderboard(GSConfig.LeaderBoardID);
				}
		}

		public static void myClicksfun(string _Eventname)
		{
				Debug.Log("Click event "+_Eventname);
		}
}
