/*
 * Routes game events to ad actions, Google Play Games sign-in, achievements and leaderboards, and
 * to Facebook login and feed sharing. Ad requests run only on Android: each one stores the level
 * and theme in fields and passes them with a page constant to gameConfigs.mee.runActions. Menu and
 * in-game pages are sent at once, while level complete and level fail go through a timed Invoke.
 * Facebook is initialised in Awake, and the static mee gives other scripts the single instance.
 * The isFromShare flag carries a pending share across the asynchronous Facebook login.
 */
using UnityEngine;
using Facebook;
using Prime31;

public class AdsManager : MonoBehaviour {

    /// <summary>
    /// Hold the last level and theme so the delayed Invoke targets, which take no arguments, can
    /// read them when they fire; a newer call overwrites them before a pending one fires.
    /// </summary>
    int LevelCount, themeNum;

    /// <summary>
    /// Assigned in Awake, so it stays null until an instance has woken, and the last instance to
    /// wake replaces any earlier one.
    /// </summary>
    public static AdsManager mee = null;

    void Awake()
    {
        mee = this;

        FB.Init(SetInit, OnHideUnity);
    }

    // Use this for initialization
    void Start() {
       

    }

    private void SetInit()
    {

        if (FB.IsLoggedIn)
        {
            Debug.Log("Is LoggedIn...");
        }
        else
        {
            Debug.Log("Not Logged In..");
        }

    }

    /// <summary>
    /// Facebook calls this when its overlay hides or shows the game; timeScale 0 freezes scaled
    /// time, which also holds back any pending LC_WITH_DELAY or LF_WITH_DELAY Invoke until the game
    /// is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

    }


    // Update is called once per frame
    void Update() {


    }

    public void MenuAd(int CurrentLevel = 1, int ThemeNo = 1)
    {

        // On any other platform the call is ignored and LevelCount and themeNum keep their
        // previous values.
        if (Application.platform == RuntimePlatform.Android)
        {
            LevelCount = CurrentLevel;
            themeNum = ThemeNo;

            if (gameConfigs.mee)
            {
                gameConfigs.mee.runActions(gameConfigs.MENU_page, CurrentLevel, themeNum);
            }
        }
    }

    public void IngameAd(int CurrentLevel = 1, int ThemeNo = 1)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            LevelCount = CurrentLevel;
            themeNum = ThemeNo;
            if (gameConfigs.mee)
            {
                gameConfigs.mee.runActions(gameConfigs.INGAME_page, CurrentLevel, themeNum);
            }
        }
    }


    public void LevelCompAd(int CurrentLevel = 1, int ThemeNo = 1)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            LevelCount = CurrentLevel;
            themeNum = ThemeNo;
            // Invoke finds the target by its name string, so renaming LC_WITH_DELAY silently stops
            // this ad; with LcAdDelay at 1, it fires after 1.3 seconds of scaled time.
            Invoke("LC_WITH_DELAY", gameConfigs.LcAdDelay + 0.3f);
        }
    }

    public void LevelFailAd(int CurrentLevel = 1, int ThemeNo = 1)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            LevelCount = CurrentLevel;
            themeNum = ThemeNo;
            // Same timing rule as LevelCompAd, using LfAdDelay plus 0.3 seconds and the name
            // LF_WITH_DELAY.
            Invoke("LF_WITH_DELAY", gameConfigs.LfAdDelay + 0.3f);
        }
    }

    #region Android Delay
    /// <summary>
    /// Uses whatever LevelCount and themeNum hold when it fires, so two quick calls both report the
    /// second call's level and theme.
    /// </summary>
    public void LC_WITH_DELAY()
    {
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, LevelCount, themeNum);
        }
    }
    public void LF_WITH_DELAY()
    {
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page, LevelCount, themeNum);
        }
    }
    #endregion

    public void PushLeaderBoardScore(long score)
    {
        // Submits to the one leaderboard in GSConfig.LeaderBoardID, with no sign-in check here.
        PlayGameServices.submitScore(GSConfig.LeaderBoardID, score);
    }

    /// <summary>
    /// Works as a toggle that signs out when signed in and otherwise starts sign-in. In both cases
    /// it clears ShowAchievementsOnSignIn, dropping any request left by ShowAchievements.
    /// </summary>
    public void Authenticate()
    {
        if (PlayGameServices.isSignedIn())
        {

            GameConfigs2015.ShowAchievementsOnSignIn = false;
            PlayGameServices.signOut();
        }
        else
        {
            GameConfigs2015.ShowAchievementsOnSignIn = false;
            PlayGameServices.authenticate();
        }


    }

    /// <summary>
    /// When not signed in, nothing is shown now; the request is recorded in
    /// ShowAchievementsOnSignIn before authenticating.
    /// </summary>
    public void ShowAchievements()
    {
        if (PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowAchievementsOnSignIn = false;
            PlayGameServices.showAchievements();
        }
        else
        {
            GameConfigs2015.ShowAchievementsOnSignIn = true;
            PlayGameServices.authenticate();
        }
    }

    /// <summary>
    /// Same pattern as ShowAchievements, using ShowLeaderBoardsOnSignIn.
    /// </summary>
    public void ShowLeaderBoard()
    {
        if (PlayGameServices.isSignedIn())
        {
            GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
            PlayGameServices.showLeaderboard(GSConfig.LeaderBoardID);
        }
        else
        {
            GameConfigs2015.ShowLeaderBoardsOnSignIn = true;
            PlayGameServices.authenticate();
        }
    }

    public void UnlockAchivement(string accNumber)
    {
        PlayGameServices.unlockAchievement(accNumber, true);
    }

    #region GooglePlusScripts
    public void rateMeURL()
    {
        // Opens the store listing through the market URI scheme, which needs an installed store
        // app to handle it.
        Application.OpenURL("market://details?id=com.timuzsolutions.wingsuitsimulator3d");
    }

    public void HideGplus()
    {
        // Requires PlusButtonsAPIExample.mee to be set, because it is dereferenced with no check.
        PlusButtonsAPIExample.mee.HideButtons();
    }
    #endregion GooglePlusScripts

    #region FbIntegration
    /// <summary>
    /// Handles every login started in this class, and only a completed login does anything. A
    /// pending share resumes through ShareFBMatch3 with its default type, whichever share method
    /// began the login.
    /// </summary>
    private void LoginCallback(FBResult result)
    {
        if (FB.IsLoggedIn)
        {
            if (isFromShare)
            {
                isFromShare = false;
                ShareFBMatch3();
            }
            else
            {
                Debug.Log("Connect button call back");
            }
        }
    }

    public void Login()
    {
        // If an earlier share-triggered login did not complete, isFromShare is still true, so a
        // successful login here also posts the share.
        FB.Login("public_profile,email", LoginCallback);
    }



    public bool isFromShare = false;

    public void ShareFBMatch3(int type = 1)
    {
        Debug.Log("FB SHARE ....IsLoggedIn" + FB.IsLoggedIn);
        // Set before the login branch so LoginCallback can resume the share; the resumed call sets
        // it again and clears it after Feed.
        isFromShare = true;
        if (!FB.IsLoggedIn)
        {
            FB.Login("public_profile,email", LoginCallback);
            Debug.Log("FB SHARE ....notloged");
        }
        else
        {
            Debug.Log("FB SHARE ....isloggedin");


            string ShareText = string.Empty;
            if (type == 1)
            {
                ShareText = "Yay! Just scored 3 Stars in Level " + (gameConfigs.currentLevelNumberU5 - 1000) + " of  Wingsuit Simulator 3D. Try and beat me in this yummy adventure!";
            }
            ShareText = gameConfigs.mee.shareText;

            FB.Feed(FB.UserId, gameConfigs.shareDynamicLink, "Wingsuit Simulator 3D", "Wingsuit Simulator 3D", 
                   ShareText, "", "", "", "", "", null , ShareCallBack);

            // Cleared as soon as Feed is requested rather than in ShareCallBack, so a later plain
            // Login does not post again.
            isFromShare = false;
            Debug.Log("FB SHARE ....Feed");
        }
    }

    public void ShareinUpgrade( )
    {
        Debug.Log("FB SHARE ....IsLoggedIn" + FB.IsLoggedIn);
        isFromShare = true;
        if (!FB.IsLoggedIn)
        {
            FB.Login("public_profile,email", LoginCallback);
            Debug.Log("FB SHARE ....notloged");
        }
        else
        {
            Debug.Log("FB SHARE ....isloggedin");


            string ShareText = gameConfigs.mee.shareText;

            FB.Feed(FB.UserId, gameConfigs.shareDynamicLink, "Wingsuit Simulator 3D", "Wingsuit Simulator 3D",
                   ShareText, "","","","", "", null, ShareCallBack);

            isFromShare = false;
            Debug.Log("FB SHARE ....Feed");
        }
    }

    /// <summary>
    /// Differs from ShareinUpgrade only in the feed titles and in reporting to ShareCallBackNew,
    /// which unlocks without calling Checkcharnow.
    /// </summary>
    public void ShareinUpgradeNew()
    {
        Debug.Log("FB SHARE ....IsLoggedIn" + FB.IsLoggedIn);
        isFromShare = true;
        if (!FB.IsLoggedIn)
        {
            FB.Login("public_profile,email", LoginCallback);
            Debug.Log("FB SHARE ....notloged");
        }
        else
        {
            Debug.Log("FB SHARE ....isloggedin");


            string ShareText = gameConfigs.mee.shareText;

            FB.Feed(FB.UserId, gameConfigs.shareDynamicLink, "Roller Coaster Simulator 3D", "Roller Coaster Simulator 3D",
                   ShareText, "", "", "", "", "", null, ShareCallBackNew);

            isFromShare = false;
            Debug.Log("FB SHARE ....Feed");
        }
    }

    void ShareCallBackNew(FBResult response)
    {
        // Only a response with no Error unlocks the character at index 1 and logs FBSHAREDone;
        // errors are only logged.
        if (response.Error == null)
        {
            if (Upgradepage.Obj)
            { Upgradepage.Obj.Unlockcharnow( 1); }
            GameConfigs2015.myClicksfun("FBSHAREDone");
            Debug.Log("FB SHARE ....Done");
        }
        else
        {
            Debug.Log("FB SHARE ....error");
        }
    }
    void ShareCallBack(FBResult response)
    {

        if (response.Error == null)
        {
            GameConfigs2015.myClicksfun("FBSHAREDone");
            Debug.Log("FB SHARE ....Done");
            // With no upgrade page present, the unlock is skipped although FBSHAREDone has already
            // been logged above.
            if (Upgradepage.Obj)
            { Upgradepage.Obj.Unlockcharnow( 1);
                Upgradepage.Obj.Checkcharnow();
            }
        }
        else
        {
            Debug.Log("FB SHARE ....error");
        }
    }

    

   
    #endregion
}
