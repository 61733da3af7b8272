/*
 * Controls the hail disaster icon. Activation shows ClassObjGrad and waits for a mouse-up and then
 * a mouse-down; a click that still finds the icon active one fixed step later starts the shower
 * with a flash, thunder and setStartDisaster(true, 10). While started, FixedUpdate drops a stone
 * every few steps at an x taken from a precomputed column list, one column at a time. It also
 * updates the timer text from the share of columns left and calls timerOver when none remain.
 * Thunder repeats while the icon is active, and setDisasterOver hides ClassObjGrad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClassGradDisasterIcon : ClassBaseIconDisaster {

    public static string GRAD_OVER = "GRAD_OVER";

    public GameObject itemGrad;
    private int startCountGrad;
    private int countGrads;

    private bool isStartedGrad;
    /// <summary>
    /// Starts at -60, so the first stone falls after 71 started, unpaused steps. Later resets to 1
    /// to 9 give gaps of 10 down to 2 steps.
    /// </summary>
    private int pauseGrad = -60;

    List<float> arrXGrad = new List<float>();
    public bool isRandomGrad = true;

    public override void Start() {
        base.Start();

        nameDisaster = ClassBaseIconDisaster.NAME_DISASTER_HAIL;
        nameDisasterEnglish = nameDisaster;

        isWithTimer = true;

        isLoopSoundAction = true;
        volumeAction = 0.5f;// f

        if (ClassFlags.IsXiaomi) {
            // chinese
            nameDisaster = "冰雹";
        }


        // One x every 0.15 units across the view, for example about 40 columns when
        // worldScreenSize.x is 3. countGrads and startCountGrad both begin at this count.
        for (float i = -worldScreenSize.x; i < worldScreenSize.x; i += 0.15f) {
            arrXGrad.Add(i);
        }

        countGrads = arrXGrad.Count;
        startCountGrad = countGrads;

        print("ClassBaseIconDisaster Start " + arrXGrad);

    }
    public override void setActivate() {
        base.setActivate();

        ClassObjGrad.Instance.startGoObj();
        NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
    }

    private void startListenerMouseDownToStartDisaster(System.Object sender) {

        NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
        NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
    }

    public override void setDeactivate() {
        base.setDeactivate();

        ClassObjGrad.Instance.startHideObj();
        NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster); // remove callback was in activate but not in base ever
    }

    private void mouseDownToStart(System.Object sender) {

        if (isPause)
            return;

        if (isActivate && !isStarted) {
            StartCoroutine(waitTestIsClickOnIcon());
        }
    }

    private IEnumerator waitTestIsClickOnIcon() {
        // Waits one fixed step so the icon's state after this click is seen. The shower starts
        // only if the icon is still active and not yet started.
        yield return new WaitForFixedUpdate();

        if (isActivate && !isStarted) {

            NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);

            if (!isStartedGrad) {
                ClassPicFon.PicFon.startFlash();
                ClassSound.InitAndPlay("grom_0", volumeAction, true, false);

                isStartedGrad = true;

                waitStart();
            }
        }
    }

    private void waitStart() {

        if (isActivate) {
            setStartDisaster(true, 10);
        }
        // Thunder repeats after 4, 5 or 6 seconds, because the int overload of Random.Range
        // excludes its maximum. It keeps repeating only while the icon stays active.
        Invoke("waitStartGrom", UnityEngine.Random.Range(4, 7));
    }

    private void waitStartGrom() {
        ClassPicFon.PicFon.startFlash();
        ClassSound.InitAndPlay("grom_0", volumeAction, true, false);


        if (isActivate)
            Invoke("waitStartGrom", UnityEngine.Random.Range(4, 7));

    }


    /// <summary>
    /// Left empty, so another disaster starting does not reach the base handling here.
    /// </summary>
    public override void setDeactivateByStartedOtherDisaster(ClassBaseIconDisaster classObjectStartedDisaster) {
    }


    public override void setStartDisaster(bool isStartTimer = false, int timeWork = 10) {
        base.setStartDisaster(isStartTimer, timeWork);

        ClassAchievements.MakeAchiByName(ClassAchievements.USE_GRAD);

        NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
    }

    /// <summary>
    /// Fixed column indices, used in order when isRandomGrad is false.
    /// </summary>
    int[] arrRndX = new int[] {  71, 39, 56, 14, 80, 79, 58, 19, 3, 38, 16, 39, 2, 30, 48, 46, 22, 62, 16, 29, 68, 12, 6, 42, 42, 34, 7, 18, 53, 36, 29, 9, 46, 21, 21, 18, 48, 24, 28, 48, 8, 15, 44, 36, 31, 4, 27, 34, 27, 11, 11, 25, 2, 28, 10, 15, 23, 30, 21, 26, 25, 18, 2, 4, 0, 21, 0, 3, 2, 1, 7, 12, 15, 1, 14, 2, 6, 1, 9, 2, 8, 6, 4, 0, 4, 2, 1, 1, 0 };

    int n = -1;
    public override void FixedUpdate() {
        if (isStarted && !ClassLevelController.LevelController.isPause) {
            if (++pauseGrad > 10) { // f how often appearear grad

                pauseGrad = UnityEngine.Random.Range(1, 10); // f how often appearear grad

                int r = 0;

                if (isRandomGrad) {
                    r = UnityEngine.Random.Range(0, countGrads);
                }
                else {
                    if (++n < arrRndX.Length) {
                        r = arrRndX[n];
                    }
                    else {
                        r = 0;
                    }
                }

                // Indices past the shrinking list fall back to column 0, as an exhausted table
                // does.
                if (r >= arrXGrad.Count) {
                    r = 0;
                }
                float xGrad = arrXGrad[r];

                Vector2 pos = new Vector2(xGrad, worldScreenSize.y + 0.2f);


                GameObject objGrad = Instantiate(itemGrad, pos, Quaternion.identity);
                objGrad.transform.position = pos;

                // Each column is used once: its entry is removed as countGrads drops by one.
                arrXGrad.RemoveAt(r);

                // Division is integer before rounding. With 40 columns, the first stone shows 10
                // and the second shows 390/40 = 9; the text reaches 0 with 3 columns left.
                int timeRound = Mathf.RoundToInt(10 * countGrads / startCountGrad);

                textTimerW.text = timeRound.ToString();
                textTimerB.text = timeRound.ToString();

                // The last column ends the shower through timerOver.
                if (--countGrads <= 0) {
                    timerOver();
                }
            }
        }
    }

    public override void setTimer0() {
        base.setTimer0();

        countGrads = 0;
    }

    public override void stop() {
        base.stop();

        setDisasterOver();
        NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
    }

    public override void setDisasterOver() {
        base.setDisasterOver();

        ClassObjGrad.Instance.startHideObj(); // f hide all gradObj
    }

    public override void destroy() {

        NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
        base.destroy();
    }
}
