/*
 * Slides a ground piece horizontally toward a target x through its Rigidbody2D, one fixed step at
 * a time. createTectonic arms the move, FixedUpdate advances the body, and Update calls updateLine
 * every frame while the move runs. The move ends when the target is reached or when the piece
 * enters another ground piece or objStopTectonic. Ending resets the ClassPicFon background to the
 * origin and posts TECTONIC_OVER with this object as sender.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClassGroundTectonic : ClassGroundBase {
    /// <summary>
    /// +1 moves toward larger x and -1 toward smaller x; the vertical subclass reads and overwrites
    /// this same field.
    /// </summary>
    public int coursMove = 1;
    public static string TECTONIC_OVER = "TECTONIC_OVER";
    private bool isStartTectonic;
    private int timeWork;
    private float endPosX;
    /// <summary>
    /// Distance moved per fixed step, and also the tolerance for snapping to the target.
    /// </summary>
    private float stepMove2 = 0.015f;

    public Vector3 startPosFon;
    public float maxPik2;
    public float curPic2;
    public float stepPos2;
    public int coursSwing2;
    public GameObject objStopTectonic;


    public void createTectonic(Vector2 endPos) {

        isStartTectonic = true;

        endPosX = endPos.x;
        coursMove = 1;
        if (endPosX < transform.position.x) coursMove = -1;
        // The target is pulled back 0.05 toward the start, so the piece stops short of it: moving
        // from x = 1 toward 3 gives coursMove 1 and endPosX 2.95.
        endPosX -= 0.05f * coursMove;

        // Captures the background's position when the move starts and resets the public swing
        // values.
        startPosFon = ClassPicFon.PicFon.transform.position;
        maxPik2 = 0.02f;
        curPic2 = 0f;
        stepPos2 = 0.02f;
        coursSwing2 = 1;

    }

    public virtual void OnTriggerEnter2D(Collider2D other) {
        if (isStartTectonic) {
            // Touching any other ground piece, or the assigned stopper object, ends the move
            // early.
            if (other.gameObject.GetComponent<ClassGroundBase>() != null) {
                cancelTectonicDisaster();
            }
            if (objStopTectonic != null && (other.gameObject == objStopTectonic)) {
                cancelTectonicDisaster();
            }
        }
    }

    public virtual void cancelTectonicDisaster() {
        isStartTectonic = false;
        ClassPicFon.PicFon.transform.position = Vector3.zero;
        updateLine();
        NotificationCenter.getI.postNotification(TECTONIC_OVER, this.gameObject);
        // MovePosition takes effect during the physics step, so the line is refreshed once more
        // after the next fixed update, when the body is at its final position.
        StartCoroutine(waitUpdateLine());
    }

    IEnumerator waitUpdateLine() {
        yield return new WaitForFixedUpdate();
        updateLine();
    }

    public override void Update() {
        base.Update();
        if (isStartTectonic) {
            updateLine();
        }
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
        if (isStartTectonic) {
            makeTectonic();
        }
    }

    void makeTectonic() {
        float dist2 = stepMove2 * coursMove;
        Vector2 newPos = new Vector3(transform.position.x + dist2, transform.position.y);

        // Within one step of the target the body snaps to endPosX instead of overshooting. From x
        // = 2.94 the next position would be 2.955, which is 0.005 from 2.95, so the body snaps.
        if (Mathf.Abs(newPos.x - endPosX) <= stepMove2) {
            body.MovePosition(new Vector3(endPosX, transform.position.y));
            cancelTectonicDisaster();
        }
        else {
            body.MovePosition(newPos);
        }
    }


}
