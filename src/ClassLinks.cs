/*
 * Static helpers that open external pages and report button clicks to Unity Analytics. Store and
 * social links open through Application.OpenURL, and leaderboards open through the Google Play
 * Games social platform. Every click report goes through SendStatistic. The store links and
 * SendStatistic do nothing when ClassFlags.IsKids is set.
 */
using UnityEngine;

public class ClassLinks {
    /// <summary>
    /// Screen names; SendStatistic uses them as the key of the event data.
    /// </summary>
    public static string MENU = "MENU";
    public static string INTERLEVEL = "INTERLEVEL";
    public static string LEVEL = "LEVEL";
    public static string SELECTOR = "SELECTOR";
    public static string SHOP = "SHOP";
    public static string PROMO_SELECTOR = "PROMO_SELECTOR";
    public static string PROMO_LEVEL = "PROMO_LEVEL";
    public static string PAUSE = "PAUSE";
    public static string MENU_SOCIAL = "MENU_SOCIAL";
    public static string START_LEVEL = "START_LEVEL";
    public static string CLICK_SKIP = "CLICK_SKIP";
    

    /// <summary>
    /// Click names; SendStatistic uses them as the event name.
    /// </summary>
    public static string CLICK_ADS = "CLICK_ADS";
    public static string CLICK_PANCHO = "CLICK_PANCHO";
    public static string CLICK_PANCHO2 = "CLICK_PANCHO2";
    public static string CLICK_DWS = "CLICK_DWS";
    public static string CLICK_WARDROBE = "CLICK_WARDROBE";
    public static string CLICK_MOREGAMES = "CLICK_MOREGAMES";
    public static string CLICK_RATE = "CLICK_RATE";
    public static string CLICK_SHARING = "CLICK_SHARING";


    /// <summary>
    /// Platform labels, sent as the value of the event data.
    /// </summary>
    private static string ANDROID = "ANDROID";
    private static string IOS = "IOS";



    //=============== сами переходы
    public static void ClickFacebook() {
        Application.OpenURL("https://m.facebook.com/RenvivanGames/");

    }
    public static void ClickTwitter() {
        Application.OpenURL("https://mobile.twitter.com/RenvivanGames/");
    }
    public static void ClickSharing() {

    }
    public static void ClickRenvivan() {
        Application.OpenURL("http://renvivan.example/");
    }
    /// <summary>
    /// Returns quietly when no user is signed in. Otherwise Social.Active must be a
    /// PlayGamesPlatform, because the cast throws for any other platform; the leaderboard UI then
    /// opens preset to the egg high-score board.
    /// </summary>
    public static void ClickLeaderboardEgg() {
        if (!Social.localUser.authenticated) {
                return;
            }
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(ClassAchievements.HIGHSCORES_EGG);
            Social.ShowLeaderboardUI();


    }
    /// <summary>
    /// Same as the egg leaderboard, but preset to the timer high-score board.
    /// </summary>
    public static void ClickLeaderboardTimer() {
            if (!Social.localUser.authenticated) {
                return;
            }
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(ClassAchievements.HIGHSCORES_TIMER);
            Social.ShowLeaderboardUI();


    }
    public static void ClickAchievement() {
       
    }
    public static void ClickRate() {
        // Every store-link method opens nothing in kids mode.
        if (ClassFlags.IsKids) return;
        string url = "https://itunes.apple.com/us/app/id1312590986";
        // Only the iPhone player keeps the App Store link; Android, the editor and every other
        // platform get the Google Play link.
        if (Application.platform != RuntimePlatform.IPhonePlayer) {
            url = "https://play.google.com/store/apps/details?id=com.renvivan.dws2pb";
        }
        Application.OpenURL(url);

    }
    public static void ClickPancho() {
        if (ClassFlags.IsKids) return;
        string url = "https://itunes.apple.com/us/app/id687695808";
        if (Application.platform != RuntimePlatform.IPhonePlayer) {
            url = "https://play.google.com/store/apps/details?id=com.renvivan.AmigoPancho1G";
        }
        Application.OpenURL(url);
    }
    public static void ClickPancho2() {
        if (ClassFlags.IsKids) return;
        string url = "https://itunes.apple.com/us/app/id1174328864";
        if (Application.platform != RuntimePlatform.IPhonePlayer) {
            url = "https://play.google.com/store/apps/details?id=com.renvivan.AmigoPancho2G";
        }
        Application.OpenURL(url);
    }
    public static void ClickDWS() {
        if (ClassFlags.IsKids) return;
        string url = "https://itunes.apple.com/us/app/id1127271549";
        if (Application.platform != RuntimePlatform.IPhonePlayer) {
            url = "https://play.google.com/store/apps/details?id=com.renvivan.dws";
        }
        Application.OpenURL(url);
    }
    /// <summary>
    /// Opens the store root pages instead of a specific app page.
    /// </summary>
    public static void ClickPW() {
        if (ClassFlags.IsKids) return;
        string url = "https://itunes.apple.com/us/app/";
        if (Application.platform != RuntimePlatform.IPhonePlayer) {
            url = "https://play.google.com/store/apps/";
        }
        Application.OpenURL(url);
    }
    //========================= сбор аналитики
    public static void Analytic_CkickAds_SELECTOR() {
        // Each wrapper fixes one click name and one screen; this one sends the event CLICK_ADS
        // with the key SELECTOR.
        SendStatistic(CLICK_ADS, SELECTOR);
    }

    public static void Analytic_CkickAds_SHOP() {
        SendStatistic(CLICK_ADS, SHOP);
    }

    public static void Analytic_CkickAds_LEVEL() {
        SendStatistic(CLICK_ADS, LEVEL);
    }

    public static void Analytic_CkickAds_INTERLEVEL() {
        SendStatistic(CLICK_ADS, INTERLEVEL);
    }

    public static void Analytic_CkickPancho_INTERLEVEL() {
        SendStatistic(CLICK_PANCHO, INTERLEVEL);
    }
    public static void Analytic_CkickDws_INTERLEVEL() {
        SendStatistic(CLICK_DWS, INTERLEVEL);
    }
    public static void Analytic_CkickDws_MAINMENU() {
        SendStatistic(CLICK_DWS, MENU);
    }
    public static void Analytic_CkickDws_SELECTOR() {
        SendStatistic(CLICK_DWS, SELECTOR);
    }
    public static void Analytic_CkickWardrobe_MENU() {
        SendStatistic(CLICK_WARDROBE, MENU);
    }
    public static void Analytic_CkickWardrobe_PAUSE() {
        SendStatistic(CLICK_WARDROBE, PAUSE);
    }
    public static void Analytic_CkickMoregames_SELECTOR() {
        SendStatistic(CLICK_MOREGAMES, SELECTOR);
    }
    public static void Analytic_CkickMoregames_LEVEL() {
        SendStatistic(CLICK_MOREGAMES, LEVEL);
    }
    public static void Analytic_CkickRate_INTERLEVEL() {
        SendStatistic(CLICK_RATE, INTERLEVEL);
    }
    public static void Analytic_CkickRate_PAUSE() {
        SendStatistic(CLICK_RATE, PAUSE);
    }
    public static void Analytic_CkickRate_MENU_SOCIAL() {
        SendStatistic(CLICK_RATE, MENU_SOCIAL);
    }
    public static void Analytic_CkickSharing_SELECTOR() {
        SendStatistic(CLICK_SHARING, SELECTOR);
    }
    public static void Analytic_CkickSharing_MENU_SOCIAL() {
        SendStatistic(CLICK_SHARING, MENU_SOCIAL);
    }
    public static void Analytic_CkickSkipLevel_LEVEL() {
        SendStatistic(CLICK_SKIP, LEVEL);
    }


    /// <summary>
    /// Sends one custom event named by what, with a single entry whose key is the screen and whose
    /// value is the OS label. On Android, SendStatistic(CLICK_RATE, PAUSE) sends CLICK_RATE with
    /// {PAUSE: ANDROID}.
    /// </summary>
    public static void SendStatistic(string what, string where) {
        if (ClassFlags.IsKids) return;

        // Every platform other than the iPhone player, including the editor, is reported as
        // ANDROID.
        string os = ANDROID;
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            os = IOS;
        }
        var data = new System.Collections.Generic.Dictionary<string, object>() {
                { where, os },
            };
        UnityEngine.Analytics.Analytics.CustomEvent(what, data);
    }



}
