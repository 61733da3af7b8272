/*
 * Runs the fire disaster icon as a one-shot action. Activation waits for a mouse-up and then a
 * mouse-down in the level, and that click drops a flyingFire object from high above the clicked x.
 * Starting removes both listeners, grants the USE_FIRE achievement and calls stop, which also
 * marks the disaster over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClassFireDisasterIcon : ClassBaseIconDisaster {

    public GameObject flyingFire;
    
    public ClassFireDisasterIcon() {
        
    }

    public override void Start() {
        base.Start();

        nameDisaster = "FIRE";
        nameDisasterEnglish = nameDisaster;

        if (ClassFlags.IsXiaomi) {
            // chinese
            nameDisaster = "火";
        }
    }


    public override void setActivate() {
        base.setActivate();
        NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
    }

    /// <summary>
    /// Swaps the one-time mouse-up listener for a mouse-down listener, so a fire starts only on a
    /// press that follows a release.
    /// </summary>
    public void startListenerMouseDownToStartDisaster(System.Object sender) {

        NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
        NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_DOWN, waitAfterMouseDownToStart);
    }

    private void waitAfterMouseDownToStart(System.Object sender) {
        StartCoroutine(mouseDownToStart());
    }

    /// <summary>
    /// Waits one fixed step before reading state. The fire then needs no pause, no UI button held,
    /// the icon still active, and a click y no higher than one world unit below worldScreenSize.y.
    /// </summary>
    IEnumerator mouseDownToStart() {

        yield return new WaitForFixedUpdate();

        if (!isPause && !ClassBaseButton.IsMouseDown && isActivate) {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            float maxY = worldScreenSize.y - 1;
            if (pos.y <= maxY) {
                startFire(pos);
            }
        }
    }

    private void startFire(Vector3 pos) {
        // Spawns at the clicked x, at 2.5 times worldScreenSize.y and z 0.
        Instantiate(flyingFire, new Vector3(pos.x, worldScreenSize.y * 2.5f, 0), Quaternion.identity);

        removeListeners();
        setStartDisaster(false);
    }

    public override void setStartDisaster(bool isStartTimer = false, int timeWork = 10) {
        base.setStartDisaster(isStartTimer, timeWork);

        ClassAchievements.MakeAchiByName(ClassAchievements.USE_FIRE);

        stop();
    }

    private void removeListeners() {
        NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, waitAfterMouseDownToStart);
        NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
    }

    public override void stop() {
        base.stop();

        removeListeners();

        setDisasterOver();
    }

    public override void destroy() {
        removeListeners();
        base.destroy();
    }
}
