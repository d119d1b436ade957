/// <summary>
/// Holds the leaderboard ID and passes leaderboard and achievement requests to AdsManager.mee.
/// </summary>
public class GSConfig 
{
		public static string LeaderBoardID="YOUR_LEADERBOARD_ID";

		public static void ShowLeaderBoard()
		{
				AdsManager.mee.ShowLeaderBoard();
		}

		public static void ShowAchievements()
		{
				AdsManager.mee.ShowAchievements();
		}
}
