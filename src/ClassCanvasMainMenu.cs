/*
 * Main menu canvas. Awake publishes the instance in the static MainMenu, and OnDestroy clears it.
 * Start begins social-platform sign-in, shows the debug text only when ClassFlags.IsShowDebug is
 * set, makes sure a current level is saved and starts the menu music. After a successful sign-in,
 * achievements are loaded and each id goes to ClassAchievements. The public onClick handlers are
 * for UI buttons: they switch scenes through ClassFade, instantiate slider prefabs from Resources,
 * or open social and shop screens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class ClassCanvasMainMenu : MonoBehaviour {
    public static ClassCanvasMainMenu MainMenu = null;
    public Text textDebug;
    public string NAME_WARDROBE_IN_MENU = string.Empty;
    int counterTryShowAds;

    void Start() {
        gameCenterAutorisation();
        textDebug.gameObject.SetActive(ClassFlags.IsShowDebug);
        textDebug.text += "\nStart ";
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first launch stores level 1.
        if (PlayerPrefs.GetInt(ClassIconLevel.NumCurrentLevel) == 0) {
            PlayerPrefs.SetInt(ClassIconLevel.NumCurrentLevel, 1);
        }
        ClassMusic.PlayMusic(ClassSound.GetAudioclipByName("musMenu"), 1f, true);
        ClassButMusic.TestMode();
        ClassButSound.TestMode();
    }

    void Awake() {
        MainMenu = this;
    }

    void gameCenterActivate() {
        if (Social.localUser.authenticated) {
            return;
        }
        PlayGamesPlatform.Activate();
        textDebug.text += "\n UNITY_ANDROID Activate";
        print("UNITY_ANDROID Activate");
    }

    void gameCenterAutorisation() {
        // Authenticate is asynchronous; the result arrives later in processAuthentication.
        if (!Social.localUser.authenticated) {
            textDebug.text += "\nStart Try To Authentication";
            Social.localUser.Authenticate(processAuthentication);
        }
    }

    void processAuthentication(bool success) {
        if (success) {
            print("Authenticated ok: user-" + Social.localUser.userName);
            textDebug.text += "\nAuthenticated ok: user - " + Social.localUser.userName;
            Social.LoadAchievements(loadAchi);
        } else {
            print("\nFailed to authenticate");
            textDebug.text += "\nFailed to authenticate";
        }
    }

    void loadAchi(IAchievement[] achievements) {
        // A null array from the platform ends the callback without touching any local
        // achievements.
        if (achievements == null) {
            return;
        }
        foreach (IAchievement ia in achievements) {
            ClassAchievements.GetLocalAchiByID(ia.id,textDebug);
        }
    }

    //======================================================================CLICK
    public void onClickShop() {
        ClassLevelController.SHOP_NOADS();
    }

    public void onClickPlay() {
        // An ad is shown on Play only while ClassAdMobeMenu.IsAdMobeWasShowInMainMenu is false.
        if (!ClassAdMobeMenu.IsAdMobeWasShowInMainMenu) {
            ClassAdMobeMenu.Instance.showAds();
        }
        ClassFade.LoadLevel("Selector", true);
    }

    public void onClickSettings() {
        print("onClickSettings");
        // Resources.Load finds the prefab by name under a Resources folder, and Instantiate adds a
        // copy to the scene.
        Instantiate(Resources.Load("sliderSettings"));
    }

    public void onClickSocial() {
        print("onClickSocial");
        Instantiate(Resources.Load("sliderSocial"));
    }

    public void onClickAchievements() {
        print("onClickAchievements");
        textDebug.text += "\nClickAchievements";
        Social.ShowAchievementsUI();
        textDebug.text += "\nClickAchievements - ok";
    }

    public void onClickLeaderboard() {
        print("onClickLeaderboard");
        textDebug.text += "\nClickLeaderboard";
        ClassLinks.ClickLeaderboardTimer();
        textDebug.text += "\nClickLeaderboard - ok";
    }

    public void onClickWardrobe() {
        print("onClickWardrobe");
        ClassLinks.Analytic_CkickWardrobe_MENU();
        ClassLevelController.SHOP_WARDROBE();
    }


    void OnDestroy() {
        print("MainMenu OnDestroy");
        // Clearing the static stops other code from reaching a destroyed menu through MainMenu.
        MainMenu = null;
    }
}
