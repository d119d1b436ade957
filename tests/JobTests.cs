// One test per job of ../shared/jobs.md, then the rules the jobs rest on. Every test loads its scene
// with the example's loader and presses buttons as the start does.
using System;
using System.IO;
using System.Linq;
using Facebook;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scripts and stubs keep state in statics. The assembly attribute above therefore runs tests
/// one at a time, and the constructor, which xUnit runs anew for each test, resets them.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Collects all console output of one test for Logged to search; Debug.Log lines land here too,
	/// as the checks on them show.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Menupage.Islevelcomplete = false;
		Soundmanager.Ismute = false;
		Upgradepage.Checkvideoreward = "Unlockreward";
		// Android is the platform on which ads are expected; one test switches to iPhone to see
		// none.
		Application.platform = RuntimePlatform.Android;
		GoogleIAB.answersPaid = false;
		FB.IsLoggedIn = false;
		PlayGameServices.signOut();
		// Scripts subscribe to billing on every Menu load; earlier tests' subscriptions must not grant again.
		foreach (var f in typeof(GoogleIABManager).GetFields()) f.SetValue(null, null);
		// Level must be null again, or a test would see the level of an earlier one.
		Scenes.Level = null;
		UIcontrol.Playernumber = 1;
		Console.SetOut(log);
	}

	/// <summary>
	/// Three seconds of game time by default, so the menu's opening tweens have had time to run
	/// before any press.
	/// </summary>
	static void Menu(float seconds = 3)
	{
		Scenes.Load("Menu");
		Host.Run(seconds);
	}

	/// <summary>
	/// Each press is followed by a second of game time by default, so the tweens and delayed calls
	/// it starts can finish; pass 0 to press several at the same moment.
	/// </summary>
	static void Press(string line, float seconds = 1)
	{
		Scenes.Input(line);
		Host.Run(seconds);
	}

	/// <summary>
	/// Fresh prefs leave only level 1 open, so level 1 is the one that opens the upgrade page.
	/// </summary>
	static void OpenUpgradepage()
	{
		Menu();
		Press("Menupage Levelsopen");
		Press("Levelselection Selectlevel 1");
	}

	bool Logged(string text) => log.ToString().Contains(text);
	/// <summary>
	/// An object counts as shown only when Find gets it, so a deactivated page counts as hidden.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;
	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static Vector3 At(string name) => GameObject.Find(name).transform.position;
	static int Cash => PlayerPrefs.GetInt(Menupage.Totalcashavailable);
	/// <summary>
	/// One digit per character, 1 when owned: "10100" means the first and third characters are
	/// owned.
	/// </summary>
	static string Suits => PlayerPrefs.GetString(Menupage.Totalupgradeunlocked);

	[Fact]
	public void Splash_seeds_missing_progress_signs_in_and_loads_the_menu()
	{
		PlayerPrefs.SetInt(Menupage.Totalcashavailable, 50);
		Scenes.Load("Premenu");
		// The splash must still show at 2.9 s, and the menu must be loaded by 5 s.
		Host.Run(2.9f);
		Assert.Equal("Premenu", Application.loadedLevelName);
		Host.Run(2.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		// Cash already stored is kept at 50; only missing keys get their starting values.
		Assert.Equal(50, Cash);
		Assert.Equal((1, "10000", "false", "false"), (PlayerPrefs.GetInt(Menupage.Totallevelsunlocked), Suits, PlayerPrefs.GetString(Menupage.Israted), PlayerPrefs.GetString(Menupage.Isshared)));
		Assert.Equal((5, 7, 9), (PlayerPrefs.GetInt(Menupage.Charcount_2), PlayerPrefs.GetInt(Menupage.Charcount_3), PlayerPrefs.GetInt(Menupage.Charcount_4)));
		// -1 is Unity's value for never letting the screen sleep.
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.True(PlayGameServices.isSignedIn());
		Host.Run(1);
		Assert.Equal((0f, 0f), (Menupage.Obj._set1.transform.localPosition.y, Menupage.Obj._set2.transform.localPosition.y));
	}

	[Fact]
	public void Menu_intro_runs_the_camera_path_and_slides_the_menu_in()
	{
		PlayerPrefs.SetInt(Menupage.Totallevelsunlocked, 4);
		// With 4 levels open the menu selects level 4, the highest, as the last assert checks.
		Menu(3.5f);
		var cam = Menucamfollow.Obj;
		Assert.Equal(At("Marker3"), cam.Camobj.transform.position);
		foreach (Transform marker in cam.transform) Assert.False(marker.GetComponent<Renderer>().enabled);
		Assert.NotEqual(0, cam.Camobj.transform.rotation.eulerAngles.x);
		// The skybox rotation is twice the game time.
		Assert.Equal(Time.time * 2, RenderSettings.skybox.GetFloat("_Rotation"));
		Assert.Equal(At("Playerpos"), At("Character"));
		Assert.Contains("Flynow", cam._charanim.triggers);
		// The frames end at -325 and 325 after starting at -600 and 600.
		Assert.Equal((-325f, 325f), (Menupage.Obj._Frame1.transform.localPosition.y, Menupage.Obj._Frame2.transform.localPosition.y));
		Assert.Equal(0, Menupage.Obj._set1.transform.localPosition.y);
		Assert.True(Logged("Ad shown: MENU_page, level 1, theme 0"));
		Assert.Equal(4, Menupage.Levelselected);
	}

	[Fact]
	public void Back_from_a_finished_level_opens_the_upgrade_page_with_a_short_intro()
	{
		Menupage.Islevelcomplete = true;
		// After a finished level the camera already reaches Marker3 at 0.6 s, while the normal
		// intro is checked at 3.5 s.
		Menu(0.6f);
		Assert.Equal(At("Marker3"), Menucamfollow.Obj.Camobj.transform.position);
		Host.Run(1.5f);
		Assert.True(Shown("Upgradepage"));
		Assert.False(Shown("Menupage"));
		Assert.False(Menupage.Islevelcomplete);
		Assert.Equal(At("Upgradepos"), At("Character"));
	}

	[Fact]
	public void Level_selection_opens_the_upgrade_page_for_an_unlocked_level_and_goes_back()
	{
		Menu();
		Press("Menupage Levelsopen", 1.5f);
		Assert.False(Shown("Menupage"));
		Assert.Equal(0, At("Levelselection").x);
		// The background sound's volume is still full while the level list is open.
		Assert.Equal(1, GameObject.Find("Background").GetComponent<AudioSource>().volume);
		Press("Levelselection Openmenu");
		Assert.True(Shown("Menupage"));
		Assert.False(Shown("Levelselection"));
		Press("Menupage Levelsopen");
		Press("Levelselection Selectlevel 1", 1.5f);
		Assert.Equal(1, Menupage.Levelselected);
		Assert.True(Shown("Upgradepage"));
		Assert.False(Shown("Levelselection"));
		Assert.Equal(At("Upgradepos"), At("Character"));
	}

	[Fact]
	public void Settings_mute_toggles_the_sounds_and_the_click_sounds_only_when_unmuting()
	{
		Menu();
		Press("Menupage Settingsopen");
		var mute = GameObject.Find("Mutebutton").GetComponent<Image>();
		var click = GameObject.Find("Click").GetComponent<AudioSource>();
		Assert.Equal("Mute", mute.sprite.name);
		// isPlaying is cleared before a press, so the check after it sees only that press's click.
		click.isPlaying = false;
		Press("Settingspage Mutefunction");
		Assert.True(Soundmanager.Ismute && click.mute && GameObject.Find("Background").GetComponent<AudioSource>().mute);
		Assert.Equal("Unmute", mute.sprite.name);
		Assert.False(click.isPlaying);
		Press("Settingspage Mutefunction");
		Assert.False(Soundmanager.Ismute || click.mute);
		Assert.Equal("Mute", mute.sprite.name);
		Assert.True(click.isPlaying);
		Press("Settingspage Moregamesopen");
		Assert.True(Logged("Open URL YOUR_MORE_GAMES_URL"));
		// Muted again, so closing the page must not click.
		Press("Settingspage Mutefunction");
		click.isPlaying = false;
		Press("Settingspage Openmenu");
		Assert.False(click.isPlaying);
		Assert.True(Shown("Menupage"));
		Assert.False(Shown("Settingspage"));
	}

	[Fact]
	public void Browsing_shows_each_characters_way_to_unlock()
	{
		OpenUpgradepage();
		Assert.True(Shown("Play") && Shown("Unlockall"));
		Assert.False(Shown("Costbar"));
		// Index 1 shows only the share button. Index 2 is bought or unlocked by videos, and shows
		// a cost of 500, 5 videos to go and the 1000 starting coins.
		Press("Upgradepage Nextclick");
		Assert.True(Shown("Facebook"));
		Assert.False(Shown("Play") || Shown("Buy") || Shown("Costbar"));
		Press("Upgradepage Nextclick");
		Assert.True(Shown("Buy") && Shown("Watchvideo"));
		Assert.Equal(("500", "5", "1000 +"), (Text("Cost"), Text("Watchcount"), Text("Coins")));
		var page = Upgradepage.Obj;
		Assert.Equal(("Character3", "Body3", "Suit3", "Bag3", "Helmet3"), (page._Upgradecharimg.sprite.name, page.Body1.mainTexture.name, page.Body2.mainTexture.name, page.Bagmat.mainTexture.name, page.Helmetmat.mainTexture.name));
		Assert.Equal(new[] { 4, 5 }, Enumerable.Range(0, 10).Where(i => page._wingobjs[i].activeSelf));
		Assert.Equal(2, page._Charanim.triggers.Count(t => t == "Stunt2"));
		// Three more Nexts from index 2 stop at the last character, index 4, with 9 videos to go,
		// so Prev gives 3.
		Press("Upgradepage Nextclick");
		Press("Upgradepage Nextclick");
		Press("Upgradepage Nextclick");
		Assert.Equal(("Character5", "9"), (page._Upgradecharimg.sprite.name, Text("Watchcount")));
		Press("Upgradepage Prevclick");
		Assert.Equal(3, page._count);
	}

	[Fact]
	public void Buying_a_character_takes_its_cost_and_unlocks_it()
	{
		OpenUpgradepage();
		Press("Upgradepage Nextclick");
		Press("Upgradepage Nextclick");
		Press("Upgradepage Puchasecharnow");
		// 1000 - 500 leaves 500, and the third digit turns 1.
		Assert.Equal((500, "10100"), (Cash, Suits));
		Assert.True(Shown("Play"));
		Assert.Equal("500 +", Text("Coins"));
	}

	[Fact]
	public void A_rewarded_video_counts_the_characters_number_down()
	{
		OpenUpgradepage();
		Press("Upgradepage Nextclick");
		Press("Upgradepage Nextclick");
		Press("Upgradepage watchvideonow");
		// The stub's video ends and rewards at once: 5 becomes 4, and the third character stays
		// locked.
		Assert.Equal(4, PlayerPrefs.GetInt(Menupage.Charcount_2));
		Assert.Equal("4", Text("Watchcount"));
		Assert.Equal("10000", Suits);
	}

	[Fact]
	public void Sharing_signs_in_posts_and_unlocks_character_one()
	{
		OpenUpgradepage();
		Press("Upgradepage Nextclick");
		Press("Upgradepage Fbshare");
		Assert.True(FB.IsLoggedIn);
		// The dialog is shown with timeScale 0, and time runs again afterwards.
		Assert.True(Logged("posted \"YOUR_SHARE_TEXT\" YOUR_SHARE_LINK, timeScale 0"));
		Assert.True(Logged("Click event FBSHAREDone"));
		Assert.Equal("11000", Suits);
		Assert.True(Shown("Play"));
		Assert.Equal(1, Time.timeScale);
		// Sharing again from AdsManager sets the second digit once more.
		PlayerPrefs.SetString(Menupage.Totalupgradeunlocked, "10000");
		Press("AdsManager ShareinUpgradeNew");
		Assert.Equal("11000", Suits);
	}

	[Fact]
	public void Play_loads_the_selected_level_with_the_last_owned_character()
	{
		PlayerPrefs.SetInt(Menupage.Totallevelsunlocked, 3);
		PlayerPrefs.SetString(Menupage.Totalupgradeunlocked, "11000");
		Menu();
		Press("Menupage Levelsopen");
		Press("Levelselection Selectlevel 3");
		Press("Upgradepage Nextclick");
		Press("Upgradepage Nextclick");
		// Scenes.Input is called without running time, so the loading label can be seen before the
		// level loads 0.1 s later.
		Scenes.Input("Upgradepage Gogolevelnow");
		Assert.True(Shown("Loading"));
		Host.Run(0.1f);
		Assert.Equal("Level3_1", Scenes.Level);
		// Index 2 is locked, so the last owned one, the second character, is played: Playernumber
		// 2 with suits 11000.
		Assert.Equal(2, UIcontrol.Playernumber);
	}

	[Fact]
	public void Back_to_level_selection_resets_browsing_to_the_last_owned_character()
	{
		OpenUpgradepage();
		Press("Upgradepage Nextclick");
		Press("Upgradepage Nextclick");
		Press("Upgradepage showlevlselectionpage", 1.5f);
		Assert.True(Shown("Levelselection"));
		Assert.False(Shown("Upgradepage"));
		Assert.Equal(At("Playerpos"), At("Character"));
		// With suits 10000 the last owned character is index 0.
		Assert.Equal(0, Upgradepage.Obj._count);
	}

	[Fact]
	public void Store_asks_billing_which_answers_unpaid_and_grants_nothing()
	{
		OpenUpgradepage();
		Press("Upgradepage Showstorepage");
		Assert.False(Shown("Upgradepage"));
		Assert.All(Enumerable.Range(1, 5), i => Assert.Equal("Buy", Text("Pack" + i)));
		Press("Storepage Purchaseitem 3");
		// Pack 3 is allSkus[2]. Unpaid billing leaves cash at 1000, suits at 10000, one level and
		// no NoAdsDone.
		Assert.True(Logged("purchaseFailedEvent: Billing: " + InAppPurchaseManager.allSkus[2] + " not paid"));
		Assert.True(Logged("Billing: inventory asked"));
		Press("Storepage Upgradepageopen");
		Assert.True(Shown("Upgradepage"));
		Assert.False(Shown("Storepage"));
		Press("Upgradepage Purchasesuits");
		Assert.True(Logged(InAppPurchaseManager.allSkus[6] + " not paid"));
		Assert.Equal((1000, "10000", 1, ""), (Cash, Suits, PlayerPrefs.GetInt(Menupage.Totallevelsunlocked), PlayerPrefs.GetString(gameConfigs.NoAdsDone)));
	}

	[Fact]
	public void Paid_purchases_grant_their_items_and_the_inventory_is_asked_after_5_s()
	{
		// Billing starts with the menu, but the inventory is asked for only between 4.9 and 5.1 s.
		Menu(4.9f);
		Assert.True(Logged("Billing: init"));
		Assert.False(Logged("Billing: inventory asked"));
		Host.Run(0.2f);
		Assert.True(Logged("Billing: inventory asked"));
		GoogleIAB.answersPaid = true;
		Press("Menupage Levelsopen");
		Press("Levelselection Selectlevel 1");
		Press("Upgradepage Showstorepage");
		foreach (var item in Enumerable.Range(1, 7)) Press("Storepage Purchaseitem " + item, 0);
		// 1000 at start plus five coin amounts gives 124500; the purchases also open all 15 levels
		// and all five characters.
		Assert.Equal(1000 + 1000 + 5000 + 12500 + 30000 + 75000, Cash);
		Assert.Equal((15, "11111", "true"), (PlayerPrefs.GetInt(Menupage.Totallevelsunlocked), Suits, PlayerPrefs.GetString(gameConfigs.NoAdsDone)));
		// Each owned item is consumed without a failure.
		Assert.False(Logged("consumePurchaseFailedEvent"));
	}

	[Fact]
	public void Ads_ask_for_their_page_at_once_or_after_the_delay()
	{
		Menu();
		Press("AdsManager MenuAd", 0);
		Press("AdsManager IngameAd 5", 0);
		Assert.True(Logged("Ad shown: MENU_page, level 1, theme 1") && Logged("Ad shown: INGAME_page, level 5, theme 1"));
		// The level-complete ad comes within 1.5 s; the fail ad is not there at 1.2 s but is by
		// 1.4 s.
		Press("AdsManager LevelCompAd 3", 1.5f);
		Assert.True(Logged("Ad shown: LEVELCOMPLETE_page, level 3, theme 1"));
		Press("AdsManager LevelFailAd 4", 1.2f);
		Assert.False(Logged("LEVELFAIL_page"));
		Host.Run(0.2f);
		Assert.True(Logged("Ad shown: LEVELFAIL_page, level 4, theme 1"));
	}

	[Fact]
	public void Play_games_signs_in_before_showing_and_keeps_scores()
	{
		Menu();
		// Asking while signed out signs in; the stub raises the sign-in event at once, so
		// ShowLeaderBoardsOnSignIn ends false and the board is shown.
		Press("Menupage Showleaderboards");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.True(Logged("Play Games: leaderboard YOUR_LEADERBOARD_ID"));
		Assert.False(GameConfigs2015.ShowLeaderBoardsOnSignIn);
		// Authenticate while signed in signs out, as the last lines check, so Showachievements
		// signs in again.
		Press("AdsManager Authenticate");
		Press("Menupage Showachievements");
		Assert.True(Logged("Play Games: achievements"));
		Assert.False(GameConfigs2015.ShowAchievementsOnSignIn);
		Press("AdsManager PushLeaderBoardScore 700");
		Press("AdsManager PushLeaderBoardScore 300");
		Press("Menupage Showleaderboards");
		// The stub keeps the best score, so 700 stays after 300.
		Assert.True(Logged("leaderboard YOUR_LEADERBOARD_ID, best 700"));
		Press("AdsManager UnlockAchivement first_flight");
		Assert.True(Logged("Play Games: achievement first_flight unlocked"));
		Press("AdsManager Authenticate");
		Assert.False(PlayGameServices.isSignedIn());
	}

	[Fact]
	public void Links_open_and_the_g_plus_buttons_hide()
	{
		Menu();
		Press("AdsManager rateMeURL");
		Assert.True(Logged("Open URL market://details?id=com.timuzsolutions.wingsuitsimulator3d"));
		Press("Menupage Moregamesopen");
		Assert.True(Logged("Open URL YOUR_MORE_GAMES_URL"));
		Press("AdsManager HideGplus");
		Assert.False(Shown("Plusbutton"));
	}

	[Fact]
	public void A_held_button_shrinks_and_greys_and_comes_back_when_lifted()
	{
		Menu();
		var button = GameObject.Find("Levelsbutton");
		Press("down Levelsbutton");
		// A held button is at 0.9 of its size and grey; lifting it restores size 1 and white.
		Assert.Equal(0.9, button.transform.localScale.x, 4);
		Assert.Equal(Color.grey, button.GetComponent<Renderer>().material.color);
		Press("up Levelsbutton");
		Assert.Equal(Vector3.one, button.transform.localScale);
		Assert.Equal(Color.white, button.GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void A_locked_level_is_refused()
	{
		Menu();
		Press("Menupage Levelsopen");
		Press("Levelselection Selectlevel 2");
		// Level 2 is locked on fresh prefs, so the selection stays at 1 and the list stays open.
		Assert.Equal(1, Menupage.Levelselected);
		Assert.True(Shown("Levelselection"));
		Assert.False(Shown("Upgradepage"));
	}

	[Fact]
	public void Too_few_coins_open_the_store_and_take_nothing()
	{
		OpenUpgradepage();
		// Four Nexts reach index 4, which costs 5000, more than the 1000 coins.
		foreach (var step in Enumerable.Range(0, 4)) Press("Upgradepage Nextclick");
		Press("Upgradepage Puchasecharnow");
		Assert.True(Shown("Storepage"));
		Assert.False(Shown("Upgradepage"));
		Assert.Equal((1000, "10000"), (Cash, Suits));
	}

	[Fact]
	public void No_ad_after_a_purchase_nor_off_android()
	{
		Menu();
		// No ad is shown off Android; back on Android, NoAdsDone set to "true" still stops it.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Press("AdsManager IngameAd 2", 2);
		Assert.False(Logged("INGAME_page"));
		Application.platform = RuntimePlatform.Android;
		PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
		Press("AdsManager IngameAd 2", 2);
		Assert.False(Logged("INGAME_page"));
	}

	[Fact]
	public void The_last_video_unlocks_the_character()
	{
		OpenUpgradepage();
		// One video is left for index 3 (Charcount_3); the reward brings it to 0 and sets the
		// fourth digit.
		PlayerPrefs.SetInt(Menupage.Charcount_3, 1);
		foreach (var step in Enumerable.Range(0, 3)) Press("Upgradepage Nextclick");
		Press("Upgradepage watchvideonow");
		Assert.Equal((0, "10010"), (PlayerPrefs.GetInt(Menupage.Charcount_3), Suits));
		Assert.True(Shown("Play"));
		Assert.False(Shown("Watchvideo"));
	}

	[Fact]
	public void An_owned_character_shows_play_and_all_owned_hides_unlock_all()
	{
		// With all five owned, index 1 shows Play and Unlock all is hidden.
		PlayerPrefs.SetString(Menupage.Totalupgradeunlocked, "11111");
		OpenUpgradepage();
		Press("Upgradepage Nextclick");
		Assert.True(Shown("Play"));
		Assert.False(Shown("Facebook") || Shown("Costbar") || Shown("Unlockall"));
	}
}
