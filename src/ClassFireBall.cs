/*
 * Runs a player-steered ball. It grows in, then is pulled toward the pointer while the left mouse
 * button is held, laying a trail as it goes. It sparks on ground contact and blows up on anything
 * else or in water. Start sets up the sounds and a boom object, posts BALL_CREATED, registers the
 * icon callbacks and starts moveFirst. FixedUpdate then handles sparks, steering through moveBall
 * and the trail through drawTrassa on each physics step. Icon notifications set
 * isOtherDisasterSelect or reset isMouseUpWas, and both gate steering; destroy removes the
 * callbacks that Start added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClassFireBall : ClassDestroyObjects
{
    public static String BALL_START_GO = "BALL_START_GO";
    public static String BALL_DESTROYED = "BALL_DESTROYED";
    public static String BALL_CREATED = "BALL_CREATED";
    private bool isReadyToFly = true, isReadyToTrace = false;
    /// <summary>
    /// Steering needs a release first. This is set when FixedUpdate sees the button up, or when
    /// growth ends with the button held, and MOUSE_DOWN_HAPPENED clears it.
    /// </summary>
    private bool isMouseUpWas = false;
    public GameObject prefabTrass;
    private int pauseTrace = 2;
    private int pauseTrace2;
    private Vector3 lastPos;
    private bool isFirstStartGo;
    public float forceMove = 0.25f;// f forcemove
    public float kForce = 1; // f kk
    private ClassBoom objBoom = null;

    private bool isOtherDisasterSelect;
    private int pauseBeforGo;
    public GameObject iskra;
    private ClassSound soundMoveBall = null;
    private ClassSound soundIskry = null;
    private bool isStartCancel;
    private bool isIskry;
    private Vector3 contactWithGround;

    /// <summary>
    /// Bumped in each ball's Start; idd keeps the bumped value, so the first ball gets 1.
    /// </summary>
    public static int ID = 0;
    public int idd;

    public  ClassFireBall() {
        

    }

    public override void Start() {
        base.Start();

        soundMoveBall = ClassSound.Init("moveBall", gameObject); // f sound moveBall
        soundMoveBall.play(0.5f, false, true);
       
        soundIskry = ClassSound.Init("iskry", gameObject);// f sound iskry
        soundIskry.play(0, false, true);
        ClassSound.InitAndPlay("apieBall", 0.4f, true, false);// f sound apieBall


        isReadyToTrace = true;
        isAllowImpFromBlow = false;
        isTestOutScreen = false;
        // The trail origin sits at 1.5 screen heights above the world origin, so the first
        // drawTrassa call fills a segment from there to the ball.
        lastPos = new Vector3(0, worldScreenSize.y * 1.5f, 0);

        StartCoroutine("moveFirst");

        createOwnPhysicParam(99999, 0.01f);

        // Creates boom
        GameObject obj = Instantiate(blow, transform.parent);
        objBoom = obj.GetComponent<ClassBoom>();
        objBoom.createParts(50, kRadiusBlow);

        NotificationCenter.getI.postNotification(ClassFireBall.BALL_CREATED, this.gameObject);

        NotificationCenter.getI.addCallback(ClassBaseIconDisaster.MOUSE_DOWN_HAPPENED, someButtonPress);
        NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_SELECTED, someDisasterSelected);
        NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_UNSELECTED, someDisasterUnselected);
        NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_OVER, someDisasterUnselected);
        NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_START, someDisasterUnselected);

        ClassFireBall.ID++;
        idd = ClassFireBall.ID;
    }
    /// <summary>
    /// Selecting any icon other than ClassIconBallDisaster freezes steering until a non-ball icon
    /// sends an unselect, over or start notification.
    /// </summary>
    void someDisasterSelected(System.Object e) {
        ClassBaseIconDisaster button = (e as GameObject).GetComponent<ClassBaseIconDisaster>();
        if (button != null)
            if (!(button is ClassIconBallDisaster)) {
                isOtherDisasterSelect = true;
            }
    }
    void someDisasterUnselected(System.Object e) {
        ClassBaseIconDisaster button = (e as GameObject).GetComponent<ClassBaseIconDisaster>();
        if (button != null)
            if (!(button is ClassIconBallDisaster)) {
                isOtherDisasterSelect = false;
            }
    }
    void someButtonPress(System.Object e) {
        isMouseUpWas = false;
    }

    /// <summary>
    /// Sets scale 0.05, waits six fixed steps, grows by 0.04 a step past 1.3, then shrinks by 0.02
    /// a step to 1. From 0.05 that is 32 steps up to about 1.33 and 17 steps down to about 0.99,
    /// then the scale snaps to 1. Each loop stops on isStartCancel.
    /// </summary>
    IEnumerator moveFirst() {

        transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);

        for (int i = 0; i < 6; i++) {
            if (isStartCancel)
                break;

            yield return new WaitForFixedUpdate();
        }

        float scale = transform.localScale.x;

        while (transform.localScale.x < 1.3f) {
            if (isStartCancel)
                break;

            transform.localScale = new Vector3(
                (scale = scale + 0.04f),
                scale,
                scale
            );
            yield return new WaitForFixedUpdate();
        }

        while (transform.localScale.x > 1) {
            if (isStartCancel)
                break;

            transform.localScale = new Vector3(
                (scale = scale - 0.02f),
                scale,
                scale
            );
            yield return new WaitForFixedUpdate();
        }

        transform.localScale = new Vector3(1, 1, 1);

        isReadyToFly = true;

        // A button still held when growth ends counts as a release, so that press steers once the
        // hold delay passes.
        if (Input.GetMouseButton(0)) {
            isMouseUpWas = true;
        }
    }

    int timeInGo;
    private bool isShowHint;
    private int timeLive = 0;
    public override void FixedUpdate() {
        base.FixedUpdate();

        if (isStartCancel)
            return;

        if (isPause)
            return;

        timeLive++;

        if (!isReadyToFly)
            return;

        if (isOtherDisasterSelect)
            return;

        // isIskry comes from a ground contact in detectDamage. A spark with a random scale of 0.9
        // to 1.6 and a whole-degree angle of 0 to 359 is spawned at the contact point.
        if (isIskry) {
            float sparkScale = UnityEngine.Random.Range(0.9f, 1.6f);
            float sparkAngle = UnityEngine.Random.Range(0, 360);
            GameObject spark = Instantiate(iskra, contactWithGround, Quaternion.identity, transform.parent);
            spark.transform.Rotate(Vector3.forward * sparkAngle);
            spark.transform.localScale = new Vector3(sparkScale, sparkScale, sparkScale);

            soundIskry.setVolume(0.2f);
        }
        else {
            soundIskry.setVolume(0);
        }

        if (Input.GetMouseButton(0)) {

            if (isMouseUpWas) {
                // The impulse starts on the fifth consecutive held step (pauseBeforGo counts 1 to
                // 5) and repeats on every held step after that.
                if (++pauseBeforGo > 4) {
                    moveBall();

                    if (!isIskry)
                        soundMoveBall.setVolume(1);
                }
            }
        }
        else {
            isMouseUpWas = true;
            pauseBeforGo = 0;

            if (!isIskry)
                soundMoveBall.setVolume(0.5f);
        }

        if (isReadyToTrace) {
            drawTrassa();
        }

        isIskry = false;
    }

    /// <summary>
    /// The impulse toward the pointer scales with distance: mass 1, distance 4 and forceMove 0.25
    /// give an impulse of 1 along the unit direction. z is zeroed so that only x and y count.
    /// </summary>
    private void moveBall() {
        ++timeInGo;

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;

        Vector3 ballPos = transform.position;
        ballPos.z = 0;

        float dist = Vector3.Distance(mousePos, ballPos);
        float force = body.mass * dist * forceMove;
        Vector3 dir = (mousePos - ballPos).normalized;

        body.AddForce(dir * force, ForceMode2D.Impulse);

        if (!isFirstStartGo) {
            NotificationCenter.getI.postNotification(ClassFireBall.BALL_START_GO, this.gameObject);

            isFirstStartGo = true;
        }

        // Shows the ClassFingerStart2 hint once, on the 30th steering step.
        if (!isShowHint && timeInGo == 30) { // f how long wait hitn to select ball
            isShowHint = true;
            if (ClassFingerStart2.FingerStart2 != null) {
                ClassFingerStart2.FingerStart2.iconSelected();
            }
        }

    }

    /// <summary>
    /// Before the first impulse, trace pieces fill the segment from lastPos to the ball, with 20
    /// passed to ClassMath.getArrPointsOnSegment, and lastPos then moves to the ball. After the
    /// first impulse, one piece is placed at the ball per step.
    /// </summary>
    private void drawTrassa() {


        correctLastPos();


        if (!isFirstStartGo) {
            ArrayList arrPoints = ClassMath.getArrPointsOnSegment(lastPos, transform.position, 20);


            foreach (Vector3 pos in arrPoints) {
                Instantiate(prefabTrass, pos, Quaternion.identity, transform.parent);
            }

            lastPos = transform.position;
        }
        else {
            Instantiate(prefabTrass, transform.position, Quaternion.identity, transform.parent);
        }
    }


    /// <summary>
    /// Vector3 Equals is exact, so this fires only while the ball stands still. With pauseTrace at
    /// 2, the third still step shifts lastPos by up to 0.02 on x and y and rearms the wait at 2 to
    /// 6 steps, so the next segment is not zero length.
    /// </summary>
    private void correctLastPos() {
        if (Equals(lastPos, transform.position)) {

            if (--pauseTrace < 0) {

                float x = UnityEngine.Random.Range(-0.02f, 0.02f); // f minusplus
                float y = UnityEngine.Random.Range(-0.02f, 0.02f);

                lastPos.x += x;
                lastPos.y += y;

                pauseTrace = UnityEngine.Random.Range(2, 7);
            }


        }
    }

    public override void inWaterEnter() {
        base.inWaterEnter();

        startBlowAndDesroy();
    }

    public override void effectFromVeter() {
    }

    /// <summary>
    /// Ground objects (TestMesh or ClassGroundBase) only produce sparks, at the first contact
    /// point; any other collision blows the ball up with kForce.
    /// </summary>
    public override void detectDamage(Collision2D collision, bool isRepeateFromOtherObject = false) {
        if (!isDestroyStart)
            if (!isStartCancel) {

                GameObject obj = collision.gameObject;

                if (obj.GetComponent<TestMesh>() != null || obj.GetComponent<ClassGroundBase>() != null) {
                    ContactPoint2D cont = collision.contacts[0];
                    createIskry(cont.point);
                }
                else {
                    startBlowAndDesroy(kForce);
                }
            }
    }
    private void createIskry(Vector3 contact) {
        isIskry = true;
        contactWithGround = contact;
    }
    public override void startDestroyFromBlow() {
        if (!isAllowDestroyFromBlow)
            return;

        if (timeLive < 2) {
            return; // f fireball destroy for next +0.02s after born
        }

        startBlowAndDesroy();
    }


    /// <summary>
    /// Sets the flag that FixedUpdate and detectDamage check, drops the collider and stops
    /// moveFirst, so only cancel changes the scale.
    /// </summary>
    public void cancelFireBall() {
        isStartCancel = true;
        Destroy(GetComponent<CircleCollider2D>());
        StopCoroutine("moveFirst");
        StartCoroutine(cancel());
    }

    /// <summary>
    /// From scale 1 this runs 34 steps of 0.03 and ends near -0.02; the scale is then set to
    /// exactly 0 before isLive is cleared.
    /// </summary>
    IEnumerator cancel() {
        float scale = transform.localScale.x;
        while (transform.localScale.x > 0) {
            transform.localScale = new Vector3(
                (scale = scale - 0.03f),
                scale,
                scale
            );
            yield return new WaitForFixedUpdate();
        }

        transform.localScale = new Vector3(0, 0, 0);
        isLive = false;
    }

    /// <summary>
    /// Clears all trace pieces, fires the boom built in Start at the ball's position with the given
    /// force, then posts BALL_DESTROYED.
    /// </summary>
    public override void startBlowAndDesroy(float kForce = 1) {
        ClassTraceFireBall.DestroyAll();

        objBoom.startBoom(gameObject, kForce, transform.position);

        createOskoloks();

        NotificationCenter.getI.postNotification(ClassFireBall.BALL_DESTROYED, this.gameObject);
    }

    public override void destroy() {
        StopAllCoroutines();

        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.MOUSE_DOWN_HAPPENED, someButtonPress);
        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_SELECTED, someDisasterSelected);
        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_UNSELECTED, someDisasterUnselected);
        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_OVER, someDisasterUnselected);
        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_START, someDisasterUnselected);

        base.destroy();
    }
}
