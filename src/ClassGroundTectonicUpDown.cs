/*
 * Adds a vertical move to the horizontal ground piece, with its own flag, target y and
 * TECTONIC_UPDOWN_OVER notification. Update and FixedUpdate call the base first, so both moves can
 * run at the same time. coursMove is shared with the horizontal move, so starting one while the
 * other runs changes the other's direction. The inherited trigger handler checks only the
 * horizontal flag, so contacts do not end a vertical move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClassGroundTectonicUpDown : ClassGroundTectonic {
    public static string TECTONIC_UPDOWN_OVER = "TECTONIC_UPDOWN_OVER";
    private bool isStartTectonicUpDown;
    private float endPosY;

    public void createTectonicUpDown(Vector2 endPos) {

        isStartTectonicUpDown = true;
        endPosY = endPos.y;
        coursMove = 1;
        if (endPosY < transform.position.y) coursMove = -1;
        // Same 0.05 pullback as the horizontal case: moving from y = 0 toward -2 gives coursMove
        // -1 and endPosY -1.95.
        endPosY -= 0.05f * coursMove;

        startPosFon = ClassPicFon.PicFon.transform.position;
        maxPik2 = 0.02f;
        curPic2 = 0f;
        stepPos2 = 0.02f;
        coursSwing2 = 1;


    }

    public virtual void cancelTectonicUpDownDisaster() {
        isStartTectonicUpDown = false;
        ClassPicFon.PicFon.transform.position = Vector3.zero;
        updateLine();
        NotificationCenter.getI.postNotification(TECTONIC_UPDOWN_OVER, this.gameObject);
        StartCoroutine(waitUpdateLine());
    }

    IEnumerator waitUpdateLine() {
        yield return new WaitForFixedUpdate();
        updateLine();
    }

    public override void Update() {
        base.Update();
        if (isStartTectonicUpDown) {
            updateLine();
        }
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
        if (isStartTectonicUpDown) {
            makeTectonicUpDown();
        }
    }

    void makeTectonicUpDown() {
        // Uses a literal 0.015 step, the same value as the base class's step field, which is
        // private there.
        float dist2 = 0.015f * coursMove;
        Vector2 newPos = new Vector3(transform.position.x, transform.position.y + dist2);
        // Snaps to endPosY once the next position is within one step of it, then ends the vertical
        // move.
        if (Mathf.Abs(newPos.y - endPosY) <= 0.015f) {


            body.MovePosition(new Vector3(transform.position.x, endPosY));
            cancelTectonicUpDownDisaster();
        }
        else {
            body.MovePosition(newPos);
        }
    }

}
