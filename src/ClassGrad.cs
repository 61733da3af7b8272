/*
 * Moves a single hail stone. Start gives it a small downward impulse, turns off wind reaction,
 * freezes its animation and plays a whistle. The first collision removes its body and collider,
 * plays a hit at a random volume and lets the animation run. Water instead adds heavy drag and
 * plays hideGrad. Both paths share isDestroyStarted, so only the first of them runs.
 */
using UnityEngine;


public class ClassGrad : ClassDynamicObjects {

    private bool isEnterInFire;
    public Animator anim;

    public override void Start() {
        base.Start();

        isReactOnVeter = false;
        body.AddForce(new Vector2(0, -0.5f), ForceMode2D.Impulse);

        anim.speed = 0;

        ClassSound.InitAndPlay("gradSvist", 0.5f, true, false);
    }

    public override void onFire(ClassFire classObjfire) {
        base.onFire(classObjfire);

        if (!isEnterInFire) {
            ClassSound.InitAndPlay("pss", 0.3f, true, false);

            isEnterInFire = true;
        }
    }

    public override void FixedUpdate() {
        base.FixedUpdate();

        timeLive++;

    }

    public override void testOutScreen() {

        if (transform.position.x > ClassLevelController.LevelController.outScreenX
            || transform.position.x < -ClassLevelController.LevelController.outScreenX
            || transform.position.y < -ClassLevelController.LevelController.outScreenY) {

            isLive = false;
        }

    }

    public override void inWaterEnter() {
        base.inWaterEnter();

        if (!isDestroyStarted) {
            isDestroyStarted = true;

            body.drag = 10;
            anim.speed = 1;
            anim.Play("hideGrad");
        }
    }

    /// <summary>
    /// A hit plays at a volume between 0.1 and 0.4, and the freed animation then plays with no
    /// physics left on the stone.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D coll) {

        if (isDestroyStarted)
            return;

        isDestroyStarted = true;

        ClassSound.InitAndPlay("grad", Random.Range(0.1f, 0.4f), true, false);

        Destroy(body);
        body = null;
        Destroy(GetComponent<CircleCollider2D>());

        anim.speed = 1;
    }


    int timeLive = 0;
    bool isDestroyStarted;
    private void OnCollisionExit2D(Collision2D coll) {

        // A stone whose contact ends within its first two fixed steps is destroyed outright.
        if (timeLive < 2) {
            Destroy(gameObject);
        }
    }


    public void stopAnim() {
        isLive = false;
        anim.speed = 0;
    }
}
