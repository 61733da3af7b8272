/*
 * Runs one level scene. Start can pre-step physics and sets the off-screen bounds. It spawns the
 * disaster icon controller, records the level in PlayerPrefs and subscribes to the egg-death and
 * disaster notifications. Update turns mouse button changes into down/up notifications and hit
 * tests. The notification handlers decide the result: a dead good egg ends in a failure slider and
 * a reset, the death of the last angry egg ends in a win, and once disasters run out,
 * waitLevelLose waits for objects to stop moving. Navigation methods clear static state before
 * loading another scene, and destroy removes the callbacks that Start added.
 */
using System.Collections;
using UnityEngine;

public class ClassLevelController : ClassBaseGameObject {
    public static string EVENT_MOUSE_DOWN = "EVENT_MOUSE_DOWN";
    public static string EVENT_MOUSE_UP = "EVENT_MOUSE_UP";

    /// <summary>
    /// Static level number. Start sets it from the active scene's build index, and the next-level
    /// methods increment it before loading.
    /// </summary>
    public static int NumLevel;

    public static string GamePassed = "GamePassed";

    public static string IS_WAS_FIRST_RESET = "IS_WAS_FIRST_RESET";

    [HideInInspector]
    public float outScreenX;
    [HideInInspector]
    public float outScreenY;

    /// <summary>
    /// When true, setAllDynamicSleep puts every dynamic object to sleep after its 30-step wait;
    /// wakeUpObjects wakes them on DISASTER_START.
    /// </summary>
    public bool isAllToAleep = false;

    /// <summary>
    /// Assigned in Awake, so it is set before any Start reads it; shard classes read their settings
    /// through it.
    /// </summary>
    public static ClassLevelController LevelController;


    public float k_MaxMinX = 1.2f;
    public float k_MaxMinY = 1.2f;

    float cameraStandartSize = 3.726503f;
    float cameraiPadSize = 4.2f;

    GameObject controllerIconDisasters;

    bool isLevelPassed = false;
    bool isGoodKilled = false;
    
    public float k_timeLiveOskolok = 1;
    public float k_FadeOutOskolok = 1;
    public bool isOskolokConnected = true;

    public AudioClip soundFail;
    public float waitAfterWinLevel = 1;

    /// <summary>
    /// Static, so it survives scene reloads; RESET_LEVEL increments it and Start checks it for the
    /// skip prompt.
    /// </summary>
    public static int CountReset = 0;

    /// <summary>
    /// Number of physics steps run by hand in Start before the level begins.
    /// </summary>
    public int startStepIterations = 0;

    public float kDopScreen = 1;
    public float k_DopiPadSize = 1;
    public float k_DopStandartSize = 1;

    public bool isWaitFireingAllWoods = false;

    /// <summary>
    /// Static edge detector for the left mouse button; ResetLevelObjectsStatic clears it between
    /// levels.
    /// </summary>
    public static bool isMouseDown = false;
    /// <summary>
    /// Set once the angry egg count reaches zero; it changes how waitLevelLose and
    /// disasterActionFinished finish.
    /// </summary>
    bool isLiveBadEggsNo = false;

    /// <summary>
    /// Fixed-step counter for waitLevelLose; movement resets it to zero.
    /// </summary>
    static int TimeWaitLose = 0;

    public override void Start() {
        base.Start();

        // Auto simulation is turned off so Physics2D.Simulate can be stepped by hand. For example,
        // 50 iterations advance the world by 50 fixed steps before the first frame, and automatic
        // simulation is then turned back on.
        if (startStepIterations > 0) {
            Physics2D.autoSimulation = false;
            for (int i = 0; i < startStepIterations; i++) {
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            Physics2D.autoSimulation = true;
        }

        print("ClassLevelController Start");

        if (!ClassAdMobeInterlevelAds.Instance.isFirstLoadWas) {
            ClassAdMobeInterlevelAds.Instance.loadAds();
        }

        ClassButMusic.TestMode();
        ClassButSound.TestMode();

        ClassAdMobeInterlevelAds.Instance.isWasAdsAfterLevel = false;
        ClassUnityAds.IsWasUnityAd = false;

        // Off-screen bounds are computed after base.Start, because worldScreenSize is read here.
        outScreenX = worldScreenSize.x * k_MaxMinX;
        outScreenY = worldScreenSize.y * k_MaxMinY;

        isLevelPassed = false;

        TimeWaitLose = 0;

        // The level number is the scene build index, so level order must match build order.
        NumLevel = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

        ClassMusic.PlayMusicByName("musGame", 0.5f);

        // The spawned disaster controller is kept, because later methods call its
        // ClassIconController to stop or query disasters.
        controllerIconDisasters = (GameObject)Instantiate(Resources.Load("disasterControler"));

        PlayerPrefs.SetInt(ClassIconLevel.NumCurrentLevel, NumLevel);

        // destroy removes these same four callbacks.
        NotificationCenter.getI.addCallback(Egg.EGG_DIE, eggDiead);
        NotificationCenter.getI.addCallback(ClassIconController.DISASTERS_COUNT_OVER, disastersCountOver);
        NotificationCenter.getI.addCallback(ClassIconController.DISASTER_ACTION_FINISHED, disasterActionFinished);
        NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_START, wakeUpObjects);

        render.enabled = false;

        StartCoroutine(setAllDynamicSleep());

        // The skip prompt appears only when the first-reset flag is unset, the level is above 3
        // and the level has been reset at least twice.
        if (PlayerPrefs.GetInt(IS_WAS_FIRST_RESET) == 0 && NumLevel > 3 && CountReset > 1) {
            StartCoroutine(showMessageSkip());
        }
    }

    /// <summary>
    /// The loop yields 24 fixed steps (k runs from 1 to 24). It then saves the flag so the prompt
    /// shows only once, and clears the reset count.
    /// </summary>
    IEnumerator showMessageSkip() {
        int k = 0;
        while (++k < 25) {
            yield return new WaitForFixedUpdate();
        }
        PlayerPrefs.SetInt(IS_WAS_FIRST_RESET, 1);
        CountReset = 0;
        ClassSliderYesNoMain.ShowPicSkip();
    }

    void Awake() {
        print("ClassLevelController Awake");
        LevelController = this;

        // Awake sets the camera size before any Start, with kDopScreen as an extra multiplier.
        Camera.main.orthographicSize = ClassMath.GetSizeForCamera() * kDopScreen;

        ClassButSound.TestMode();
        ClassButMusic.TestMode();
    }

    /// <summary>
    /// Waits one fixed step, shows the level number, then waits 30 more steps. Static state is
    /// cleared on the first of those steps, and dynamic objects are put to sleep at the end if
    /// isAllToAleep is set.
    /// </summary>
    IEnumerator setAllDynamicSleep() {
        yield return new WaitForFixedUpdate();
        ClassLevelMenu.ShowNumLevel(NumLevel);

        int i = 0;
        while (i < 30) {
            yield return new WaitForFixedUpdate();
            if (i == 0) {
                ResetLevelObjectsStatic();
            }
            i++;
        }

        if (isAllToAleep) {
            ClassDynamicObjects.SetAllToSleep();
        }
    }

	/// <summary>
	/// The first disaster start wakes all dynamic objects and starts scoring.
	/// </summary>
	void wakeUpObjects(object sender) {
        ClassDynamicObjects.SetAllWakeUp();
        ClassScores.StartScores();
	}

    public override void Update() {
        base.Update();
        if (isPause) {
            return;
        }

        // Only changes of state act: a held button posts EVENT_MOUSE_DOWN once, and a release
        // posts EVENT_MOUSE_UP once.
        if (Input.GetMouseButton(0)) {
            if (!isMouseDown) {
                isMouseDown = true;
                NotificationCenter.getI.postNotification(EVENT_MOUSE_DOWN, this.gameObject);

                // Disaster icons are tested first. If one handled the event, eggs are not tested,
                // and the flag is then cleared for the next change.
                ClassBaseIconDisaster.TestMouseNeast(true);
                if (!ClassBaseIconDisaster.IsMouseEventHappened) {
                    Egg.TestMouseNeast(true);
                }

                ClassBaseIconDisaster.IsMouseEventHappened = false;
            }
        } else {
            if (isMouseDown) {
                isMouseDown = false;
                NotificationCenter.getI.postNotification(EVENT_MOUSE_UP, this.gameObject);

                ClassBaseIconDisaster.TestMouseNeast(false);
                if (!ClassBaseIconDisaster.IsMouseEventHappened) {
                    Egg.TestMouseNeast(false);
                }
                ClassBaseIconDisaster.IsMouseEventHappened = false;
            }
        }
    }
    
    /// <summary>
    /// Ignored during a fade or after a good egg has died, so a single failure is processed only
    /// once.
    /// </summary>
    void eggDiead(object sender) {
        print("ClassLevelController eggDiead");
        if (ClassFade.Fading)
            return;

        if (isGoodKilled)
            return;

        // A sender that carries ClassEggGood is a good egg; any other sender counts as an angry
        // egg.
        ClassEggGood eggGood = (sender as GameObject).GetComponent<ClassEggGood>();
        if (eggGood != null) {
            ClassScores.StopScores();
            isGoodKilled = true;
            ClassSound.InitAndPlay("levelLose");
            // Failure is staged: bad eggs laugh after 1 s, then after 3 s disasters stop and the
            // failure slider opens.
            Invoke(nameof(waitStopAllDisastesIfGoodKilled), 3);

            Invoke(nameof(waitStartSmehBad), 1);
        } else {
            // Each angry egg death lowers the level-wide count; reaching zero means every angry
            // egg is gone.
            Egg.CountAngryEggsOnLevel--;
            print("ClassLevelController CountAngryEggsOnLevel=" + Egg.CountAngryEggsOnLevel);
            if (Egg.CountAngryEggsOnLevel == 0) {
                ClassScores.StopScores();

                isLiveBadEggsNo = true;
                // StopCoroutine with a name only stops coroutines started by name, which is how
                // disastersCountOver starts waitLevelLose.
                StopCoroutine(nameof(waitLevelLose));
                // The win comes 1 s later unless burning wood must finish first and some is still
                // burning; in that case the coroutine waits for the fire.
                if (!isWaitFireingAllWoods) {
                    Invoke(nameof(waitStopAllDisastesIfNoEggs), 1);
                } else if (!ClassWood.GetIsFireingExists()) {
                    Invoke(nameof(waitStopAllDisastesIfNoEggs), 1);
                } else {
                    StartCoroutine(waitWhenFireingWoodsOnLevelNo());
                }
            }
        }
    }

    /// <summary>
    /// Waits while wood burns, for at most 299 fixed steps. It then wins only if no disaster is
    /// still working; otherwise disasterActionFinished delivers the win.
    /// </summary>
    IEnumerator waitWhenFireingWoodsOnLevelNo() {
        int n = 0;
        while (ClassWood.GetIsFireingExists() && ++n < 300) {
            yield return new WaitForFixedUpdate();
        }

        if (!controllerIconDisasters.GetComponent<ClassIconController>().getIsExistsWorkedDisaster()) {
            Invoke(nameof(waitStopAllDisastesIfNoEggs), 1);
        }
    }

    void waitStartSmehBad() {
        Egg.StartSmehAllBad();
    }

    /// <summary>
    /// Stops all disasters, opens the failure slider and waits for its close event.
    /// </summary>
    void waitStopAllDisastesIfGoodKilled() {
        controllerIconDisasters.GetComponent<ClassIconController>().stopAllDisastersIfLevelPassed();
        ClassSliderYesNoMain.ShowPicNoBreakGood();

        NotificationCenter.getI.addCallback(ClassSliderYesNo.SliderYesNo_CLICK_CLOSE, closeYesNo);
    }

    /// <summary>
    /// The callback removes itself before resetting, so one close triggers only one reset.
    /// </summary>
    void closeYesNo(object s) {
        NotificationCenter.getI.removeCallback(ClassSliderYesNo.SliderYesNo_CLICK_CLOSE, closeYesNo);
        RESET_LEVEL();
    }


    /// <summary>
    /// Stops disasters; the win is skipped if a good egg died in the meantime.
    /// </summary>
    void waitStopAllDisastesIfNoEggs() {
        controllerIconDisasters.GetComponent<ClassIconController>().stopAllDisastersIfLevelPassed();
        if (!isGoodKilled) {
            levelWinFromGame();
        }
    }

    /// <summary>
    /// Checks the passed flag of levels 1 through CountLevels; a single level still at 0 makes the
    /// result false.
    /// </summary>
    bool getIsGamePassed() {
        for (int i = 1; i <= ClassFlags.CountLevels; i++) {
            if (PlayerPrefs.GetInt(ClassIconLevel.PassedLevel + i) == 0)
                return false;
        }
        return true;
    }

    /// <summary>
    /// After every angry egg is gone, the end of a disaster action wins the level and cancels the
    /// lose watcher.
    /// </summary>
    void disasterActionFinished(object sender) {
        if (isLiveBadEggsNo && !isLevelPassed && !isGoodKilled) {
            StopCoroutine(nameof(waitLevelLose));
            levelWinFromGame();
        }
    }

    /// <summary>
    /// Guarded by isLevelPassed, so the several paths that call this produce only one win. Good
    /// eggs laugh after 1 s, and the complete slider opens after waitAfterWinLevel.
    /// </summary>
    public void levelWinFromGame() {
        if (!isLevelPassed) {
            levelPassed();
            Invoke(nameof(startSmehAllGood), 1);
            Invoke(nameof(ShowSliderCompleteLevel), waitAfterWinLevel);
        }
    }

    void startSmehAllGood() {
        ClassEggGood.StartSmehAllGood();
    }

    /// <summary>
    /// A skip passes the level with isNoSkip 0, so no score is saved, and the slider opens at once.
    /// </summary>
    public void levelWinFromSkip() {
        levelPassed(0);
        ShowSliderCompleteLevel();
    }

    /// <summary>
    /// Writes the progress keys. Once the NoSkip key is 1 it is never overwritten, so a skip after
    /// a real pass keeps it at 1; a first pass by skip stores 0.
    /// </summary>
    public void levelPassed(int isNoSkip = 1) {
        isLevelPassed = true;

        StopCoroutine(nameof(waitLevelLose));
        PlayerPrefs.SetInt(ClassIconLevel.PassedLevel + NumLevel, 1);
        if (PlayerPrefs.GetInt(ClassIconLevel.NoSkipLevel + NumLevel) != 1) {
            PlayerPrefs.SetInt(ClassIconLevel.NoSkipLevel + NumLevel, isNoSkip);
        }
        if (isNoSkip == 1) {
            ClassScores.SaveCurScores(NumLevel);
        }

        // If the next level is not opened yet, its number is stored as ready to open. Otherwise
        // the next level becomes the current one, except on the last level.
        int numNextLevel = NumLevel + 1;
        int opened = PlayerPrefs.GetInt(ClassIconLevel.OpenLevel + numNextLevel);

        if (opened == 0) {
            PlayerPrefs.SetInt(ClassIconLevel.NumLevelReadyForOpen, NumLevel + 1);
        } else if (NumLevel != ClassFlags.CountLevels) {
            PlayerPrefs.SetInt(ClassIconLevel.NumCurrentLevel, numNextLevel);
        }

        ClassScores.StopScores();
    }

    void ShowSliderCompleteLevel() {
        ClassLevelMenu.m_Instance.showSliderCompleteLevel();
    }

    void gamePassed() {
    }

    /// <summary>
    /// Starts the lose watcher only while the outcome is still open.
    /// </summary>
    void disastersCountOver(object sender) {
        if (!isLiveBadEggsNo && !isGoodKilled) {
            StartCoroutine(nameof(waitLevelLose));
        }
    }

    public void resetTimeWaitLose() {
        TimeWaitLose = 0;
    }

    /// <summary>
    /// Counts fixed steps and restarts from zero whenever MaxSpeed exceeds 0.1. MaxSpeed is cleared
    /// after each read, so each check sees a fresh value. After 420 still steps the loop ends.
    /// </summary>
    IEnumerator waitLevelLose() {
        TimeWaitLose = 0;

        while (TimeWaitLose < 420) {
            if (!isGoodKilled) {
                if (ClassDynamicObjects.MaxSpeed > 0.1f) {
                    resetTimeWaitLose();
                }
                ClassDynamicObjects.MaxSpeed = 0;
                // At 180 still steps, losing is signalled early: bad eggs laugh, scores stop and
                // hide, and the fail sound plays.
                if (TimeWaitLose == 180 && !isLevelPassed) {
                    Egg.StartSmehAllBad();
                    ClassScores.StopScores();
                    ClassScores.HideScores();
                    ClassSound.InitByAudioClip(soundFail).play(0.5f);
                }
            } else {
                // If a good egg dies during the wait, 999 ends the loop, and the check below then
                // does nothing.
                TimeWaitLose = 999;
            }
            TimeWaitLose++;
            yield return new WaitForFixedUpdate();
        }

        // If angry eggs remain, the level resets; if all are gone, the level is won.
        if (!isGoodKilled) {
            if (!isLiveBadEggsNo) {
                RESET_LEVEL();
            } else {
                levelWinFromGame();
            }
        }
    }

    /// <summary>
    /// Clears static state that would otherwise survive a scene load.
    /// </summary>
    static void ResetLevelObjectsStatic() {
        ClassBaseIconDisaster.ClearStatic();
        isMouseDown = false;
        ClassIconEpidemDisaster.IsActivateEpidem = false;
        ClassEggAnimation.ClearStaticVar();
    }

    /// <summary>
    /// Loads the next build index directly, while NEXT_LEVEL_FROM_COMPLETE only increments the
    /// number and goes to the selector.
    /// </summary>
    public void NEXT_LEVEL_FROM_PAUSE() {
        unloadCurrentLevel();

        NumLevel++;

        ClassFade.LoadLevelByInd(NumLevel);
    }

    public void NEXT_LEVEL_FROM_COMPLETE() {
        NumLevel++;

        SELECTOR();
    }

    /// <summary>
    /// The incremented CountReset is read by the next Start to decide on the skip prompt.
    /// </summary>
    public void RESET_LEVEL() {
        CountReset++;

        unloadCurrentLevel();
        ClassFade.LoadLevelByInd(NumLevel);
    }

    /// <summary>
    /// Each shop method stores which tab to open under PREFS_NAME_OPEN and then loads the Shop
    /// scene.
    /// </summary>
    public static void SHOP_COINTS() {
        unloadCurrentLevel();

        PlayerPrefs.SetString(ClassShopScroll.PREFS_NAME_OPEN, ClassShopScroll.COINTS);
        ClassFade.LoadLevel("Shop");
    }


    public static void SHOP_WARDROBE() {
        unloadCurrentLevel();

        PlayerPrefs.SetString(ClassShopScroll.PREFS_NAME_OPEN, ClassShopScroll.WARDROBE);
        ClassFade.LoadLevel("Shop");
    }
    public static void SHOP_NOADS() {
        unloadCurrentLevel();

        PlayerPrefs.SetString(ClassShopScroll.PREFS_NAME_OPEN, ClassShopScroll.REMOVEADS);
        ClassFade.LoadLevel("Shop");
    }

    public void SELECTOR() {
        unloadCurrentLevel();

        ClassFade.LoadLevel("Selector");
    }

    /// <summary>
    /// Zeroes the angry egg count and clears statics before any scene change.
    /// </summary>
    static void unloadCurrentLevel() {
        Egg.CountAngryEggsOnLevel = 0;
        ResetLevelObjectsStatic();
    }


    /// <summary>
    /// Undoes Start: it clears flags, removes the four callbacks and resets the shared static
    /// state.
    /// </summary>
    public override void destroy() {
        isMouseDown = false;
        isLiveBadEggsNo = false;

        NotificationCenter.getI.removeCallback(Egg.EGG_DIE, eggDiead);
        NotificationCenter.getI.removeCallback(ClassIconController.DISASTERS_COUNT_OVER, disastersCountOver);
        NotificationCenter.getI.removeCallback(ClassIconController.DISASTER_ACTION_FINISHED, disasterActionFinished);
        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_START, wakeUpObjects);

        Egg.CountAngryEggsOnLevel = 0;
        ResetLevelObjectsStatic();
        base.destroy();
    }
}
