using UnityEngine;

public class gameConfigs : MonoBehaviour 
{
		//Ad pages
		public static string MENU_page="MENU_page";
		public static string INGAME_page="INGAME_page";
		public static string LEVELCOMPLETE_page="LEVELCOMPLETE_page";
		public static string LEVELFAIL_page="LEVELFAIL_page";

		// Seconds a level-complete or level-fail screen shows before its ad.
		public static float LcAdDelay=1;
		public static float LfAdDelay=1;

		// The level number plus 1000.
		public static int currentLevelNumberU5=1001;

		public string shareText="YOUR_SHARE_TEXT";
		public static string shareDynamicLink="YOUR_SHARE_LINK";

		// PlayerPrefs key set to "true" by any purchase.
		public static string NoAdsDone="NoAdsDone";

		public static gameConfigs mee;

		void Awake()
		{
				mee=this;
		}

		public static void moreGames()
		{
				Application.OpenURL("YOUR_MORE_GAMES_URL");
		}

		public void runActions(string page,int level,int theme)
		{
				if(PlayerPrefs.GetString(NoAdsDone)=="true")
				{
						return;
				}
				Debug.Log("Ad shown: "+page+", level "+level+", theme "+theme);
		}
}
