/*
 * Main menu page: it seeds default save data in PlayerPrefs, slides its two button sets in or out,
 * and hands off to the levels, settings and upgrade pages by activating them and calling their
 * open methods. The static Islevelcomplete flag chooses the entry path: when set, the menu jumps
 * to the upgrade page and moves the character there through Menucamfollow; otherwise the buttons
 * slide in after the intro. Pages close by tweening away and deactivating once the tween's
 * duration has passed. The static key strings name the PlayerPrefs entries that the other pages
 * read and write.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI; 
using Prime31;

public class Menupage : MonoBehaviour 
{
		/// <summary>
		/// Key of a digit string holding one '0' or '1' per character slot; Upgradepage reads and
		/// writes single digits by index.
		/// </summary>
		public static string Totalupgradeunlocked="Totalupgradeunlocked";
		public static string Totallevelsunlocked="Totallevelsunlocked";
		public static string Totalcashavailable="Totalcashavailable";
		public static string Charcount_2="Charcount_2";
		public static string Charcount_3="Charcount_3";
		public static string Charcount_4="Charcount_4";

		public static string Israted="Israted";
		public static string Isshared="Isshared";

		//Set Pages
		public GameObject _Levelsobj;
		public GameObject _Settingsobj;
		public GameObject _Upgradeobj;
		public GameObject _set1;
		public GameObject _set2;
		public GameObject _Frame1;
		public GameObject _Frame2;

		public static int Levelselected=1;
		/// <summary>
		/// When true, Start takes the upgrade-page entry and then clears the flag.
		/// </summary>
		public static bool Islevelcomplete;
		//Plyer Character
		public GameObject _Playerchar;
		public GameObject _Upgradepos;
		private Vector3 Initialpos;
		public static Menupage Obj;
		public Soundmanager _Soundmanager;

		void Awake()
		{		
				Obj=this;
				Initializedatanow();
				Debug.Log("str "+PlayerPrefs.GetInt(Totallevelsunlocked));

				Initialpos=transform.localPosition;

				// Parks the button sets 1000 units below and above their rest spots so Menuup can
				// slide them to y 0.
				Vector3 _pos=_set1.transform.localPosition;
				_pos.y=-1000;
				_set1.transform.localPosition=_pos;

				
				_pos=_set2.transform.localPosition;
				_pos.y=1000;
				_set2.transform.localPosition=_pos;


		}

		void Start()
		{		
				Time.timeScale=1;
				// The selected level starts as the highest unlocked one, which is 1 on a fresh
				// install.
				Levelselected=PlayerPrefs.GetInt(Totallevelsunlocked);

				if(Islevelcomplete)
				{
						// Cleared so the next menu load plays the normal entry.
						Islevelcomplete=false;
						Invoke("Showupgradenow",0.5f);

						//Animate the frames
						iTween.MoveTo(_Frame1.gameObject,iTween.Hash("y",-325,"time",0.25,"delay",0.5,"easetype","Linear","islocal",true));
						iTween.MoveTo(_Frame2.gameObject,iTween.Hash("y",325,"time",0.25,"delay",0.5,"easetype","Linear","islocal",true));
				}
				else
				{
						// Normal entry: the buttons start moving at 1.75 s plus their 0.25 s tween
						// delay, and the frames move at 2 s.
						Invoke("Menuup",1.75f);

						//Animate the frames
						iTween.MoveTo(_Frame1.gameObject,iTween.Hash("y",-325,"time",0.25,"delay",2,"easetype","Linear","islocal",true));
						iTween.MoveTo(_Frame2.gameObject,iTween.Hash("y",325,"time",0.25,"delay",2,"easetype","Linear","islocal",true));
				}

			if(gameConfigs.mee) {
				gameConfigs.mee.runActions(gameConfigs.MENU_page, 1, 0);
				}

		}

		void Showupgradenow()
		{
				// The upgrade page is activated before Upgradeopen is called on it, and then the
				// menu itself is hidden.
				_Upgradeobj.SetActive(true);
				_Upgradeobj.GetComponent<Upgradepage>().Upgradeopen();

				if(Menucamfollow.Obj)
				{
						Menucamfollow.Obj.Moveupgradepos();
				}

				gameObject.SetActive(false);
				_Soundmanager.Clicksound();
		}

		//Gotopage
		public void Levelsopen()
		{
				Menudown();
				_Levelsobj.SetActive(true);
				_Levelsobj.GetComponent<Levelselection>().Levelsopen();
				_Soundmanager.Clicksound();
				_Soundmanager.Fadeinsound();
		}

		public void Moregamesopen()
		{
				gameConfigs.moreGames();
		}

		public void Settingsopen()
		{
				_Settingsobj.SetActive(true);
				_Settingsobj.GetComponent<Settingspage>().Settingsopen();
				Menudown();
				_Soundmanager.Clicksound();
		}
		public void Showleaderboards()
		{
			GSConfig.ShowLeaderBoard();
		}

		public void Showachievements()
		{
			GSConfig.ShowAchievements();
		}

		public static void Initializedatanow()
		{
				// Each default is written only when its key is missing, so existing progress
				// survives; it is static so Premenu can seed data before this scene loads.
				if(!PlayerPrefs.HasKey(Totallevelsunlocked))
				{
						PlayerPrefs.SetInt(Totallevelsunlocked,1);
				}

				if(!PlayerPrefs.HasKey(Totalcashavailable))
				{
						PlayerPrefs.SetInt(Totalcashavailable,1000);
				}

				if(!PlayerPrefs.HasKey(Totalupgradeunlocked))
				{
						// Five slots, with only the first one owned.
						PlayerPrefs.SetString(Totalupgradeunlocked,"10000");
				}

				if(!PlayerPrefs.HasKey(Israted))
				{
						PlayerPrefs.SetString(Israted,"false");
				}

				if(!PlayerPrefs.HasKey(Isshared))
				{
						PlayerPrefs.SetString(Isshared,"false");
				}

				// Starting counters that Upgradepage shows on the watch-video buttons for slots 2,
				// 3 and 4.
				if(!PlayerPrefs.HasKey(Charcount_2))
				{
						PlayerPrefs.SetInt(Charcount_2,5);
				}

				if(!PlayerPrefs.HasKey(Charcount_3))
				{
						PlayerPrefs.SetInt(Charcount_3,7);
				}

				if(!PlayerPrefs.HasKey(Charcount_4))
				{
						PlayerPrefs.SetInt(Charcount_4,9);
				}
		}


		/// <summary>
		/// Only slides the sets back to y 0; callers must activate the object first, as
		/// Settingspage.Openmenu does.
		/// </summary>
		public void Menuup()
		{
				iTween.MoveTo(_set1.gameObject,iTween.Hash("y",0,"time",0.35,"delay",0.25,"easetype","easeoutback","islocal",true));
				iTween.MoveTo(_set2.gameObject,iTween.Hash("y",0,"time",0.35,"delay",0.25,"easetype","easeoutback","islocal",true));

				_Soundmanager.Fadeoutsound();
		}

		public void Menudown()
		{
				iTween.MoveTo(_set1.gameObject,iTween.Hash("y",-1000,"time",0.15,"delay",0,"easetype","easeoutback","islocal",true));
				iTween.MoveTo(_set2.gameObject,iTween.Hash("y",1000,"time",0.15,"delay",0,"easetype","easeoutback","islocal",true));

				// The disable delay matches the 0.15 s tween; cancelling first keeps repeated
				// calls from stacking disables.
				CancelInvoke("Disableit");
				Invoke("Disableit",0.15f);
		}

		void Disableit()
		{
				gameObject.SetActive(false);
		}
}
