/*
 * Drives the in-level HUD: the pause, ads, shop and skip buttons, the level label and a disaster
 * countdown text. One instance is kept in m_Instance. The static methods reach it through
 * Instance, which loads the levelMenu prefab when none exists and calls its Awake by hand so the
 * timer text is found. One fixed step after Start, waitStart hides the timer and sets which
 * buttons show for the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ClassLevelMenu : MonoBehaviour {
    public Button butPause;
    public Button butAds;
    public Button butShop;
    public Button butSkip;

    public GameObject scores;
    public GameObject objForHideIfRunTimer1;
    public GameObject objForHideIfRunTimer2;
    public Text textLevel;
    public Text textLevelBlack;
    Text textTimerDisaster;
    public AudioClip soundClick;
    public AudioClip soundClickIcon;
    [HideInInspector]
    public AudioSource audioSours;

    void Start() {
        StartCoroutine(waitStart());
    }
    
    IEnumerator waitStart() {
        // Waits one fixed step before hiding the timer and buttons.
        yield return new WaitForFixedUpdate();

        m_Instance = this;

        HideDisasterTimer();

        // Levels below 4 hide the ads, shop and skip images. From level 4 on, isVisible ends up
        // true whatever the parity, so the ads button shows.
        if (ClassLevelController.NumLevel < 4) {
            butAds.image.enabled = false;
            butShop.image.enabled = false;
            butSkip.image.enabled = false;
        } else {
            bool isVisible = ClassLevelController.NumLevel % 2 == 0;
            isVisible = true;
            butAds.image.enabled = isVisible;
        }
        
        // The kids flag makes the skip button visible on every level.
        if (ClassFlags.IsKids) {
            butSkip.image.enabled = true;
        }
    }

    public static ClassLevelMenu m_Instance = null;

    /// <summary>
    /// Lazy access: if no menu exists yet, the prefab is loaded and Awake is run at once, so
    /// textTimerDisaster is set before use.
    /// </summary>
    static ClassLevelMenu Instance {
        get {
            if (m_Instance == null) {
                m_Instance = ((GameObject)Instantiate(Resources.Load("levelMenu"))).GetComponent<ClassLevelMenu>();
                m_Instance.Awake();
            }
            return m_Instance;
        }
    }
    void Awake() {
        m_Instance = this;
        // Looked up here, so the static timer calls work before the first fixed step.
        textTimerDisaster = transform.Find("Canvas").Find("timer").GetComponent<Text>();
    }

    public void onClickPause() {
        ShowSliderPause();
    }

    public static void ShowSliderPause() {
        Instantiate(Resources.Load("sliderPause"));
    }

    public void showSliderCompleteLevel() {
        StartCoroutine(waitShowSliderCompleteLevel());
    }

    /// <summary>
    /// Waits one fixed step before the complete slider is created.
    /// </summary>
    IEnumerator waitShowSliderCompleteLevel() {
        yield return new WaitForFixedUpdate();
        Instantiate(Resources.Load("sliderCompleteLevel"));
    }
 

    public void onClickWardrobe() {
        // Stores the level number before going to the wardrobe.
        ClassSliderPause.NumLevelIfWardrobeFromGame = ClassLevelController.NumLevel;

        ClassLevelController.SHOP_WARDROBE();
    }

    /// <summary>
    /// Shows the countdown value and hides the two optional objects; HideDisasterTimer does the
    /// reverse.
    /// </summary>
    public static void ShowDisasterTimer(int value) {
        Instance.textTimerDisaster.enabled = true;
        Instance.textTimerDisaster.text = value.ToString();
        if (Instance.objForHideIfRunTimer1 != null) {
            Instance.objForHideIfRunTimer1.SetActive(false);
        }
        if (Instance.objForHideIfRunTimer2 != null) {
            Instance.objForHideIfRunTimer2.SetActive(false);
        }
    }

    public static void HideDisasterTimer() {
        Instance.textTimerDisaster.enabled = false;
        Instance.textTimerDisaster.text = string.Empty;
        if (Instance.objForHideIfRunTimer1 != null) {
            Instance.objForHideIfRunTimer1.SetActive(true);
        }
        if (Instance.objForHideIfRunTimer2 != null) {
            Instance.objForHideIfRunTimer2.SetActive(true);
        }
    }

    /// <summary>
    /// Returns early for a null button or one already in the wanted state, so a fade is never
    /// restarted. The button must carry ClassBaseButton.
    /// </summary>
    public static void HideShowButton(Button but, bool valueIsShow) {
        if (but == null)
            return;

        if (but.enabled == valueIsShow)
            return;

        but.enabled = valueIsShow;
        if (valueIsShow) {
            but.GetComponent<ClassBaseButton>().startAlphaTo1(false);
        } else {
            but.GetComponent<ClassBaseButton>().startAlphaTo0(false);
        }
    }

    public static void HideShowAllButtons(bool valueIsShow) {
        print("ClassLevelMenu HideButtonPause " + valueIsShow);
        HideShowButton(Instance.butPause, valueIsShow);
        HideShowButton(Instance.butShop, valueIsShow);
        HideShowButton(Instance.butAds, valueIsShow);
        HideShowButton(Instance.butSkip, valueIsShow);
    }

    public static void ShowNumLevel(int numLevel) {
        // For example, level 7 shows "L-7" on both the main and the black label.
        Instance.textLevel.text = "L-" + numLevel.ToString();
        Instance.textLevelBlack.text = "L-" + numLevel.ToString();
    }

    void OnDestroy() {
    }
}
