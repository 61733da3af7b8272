/*
 * A shard piece. addImpuls gives it a random torque and an impulse, and it spins by hand when its
 * collider is off. After a frame countdown it fades out and destroys its parent. Its settings come
 * from ClassLevelController.LevelController, which must exist. The static GeneralCoursRotate
 * alternates the spin direction between shards.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassOskolok : ClassDynamicObjects {
    static int GeneralCoursRotate = 1;
    int coursRotate;
    float speedRotate;
    bool isConnected;

    int timeLive = 70;
    float fadeOut = 0.03f;

    static int NumDirection = 0;

    public override void Start() {
        base.Start();
        body.angularDrag = 1;
        // Each new shard takes the shared direction and then flips it, so consecutive shards spin
        // in opposite directions.
        coursRotate = GeneralCoursRotate;
        GeneralCoursRotate = -GeneralCoursRotate;
        speedRotate = UnityEngine.Random.Range(4, 15);
        
        // The collider is enabled only when shards are set as connected; unconnected shards rotate
        // by hand in Update.
        isConnected = ClassLevelController.LevelController.isOskolokConnected;
        GetComponent<Collider2D>().enabled = isConnected;
    }

    public virtual void addImpuls(float maxZnach, float minZnach, float angular) {
        Rigidbody2D b = GetComponent<Rigidbody2D>();
        b.WakeUp();
        if (UnityEngine.Random.Range(1, 10) > 5)
            angular = -angular;
        b.AddTorque(angular, ForceMode2D.Force);

        Vector3 vec = Vector3.left;
        // NumDirection cycles left, up, right across all shards in turn.
        if (NumDirection == 1) {
            vec = Vector3.up;
        }
        if (NumDirection == 2) {
            vec = Vector3.right;
        }
        if (++NumDirection > 2)
            NumDirection = 0;


        // The impulse length is random between minZnach and maxZnach, and is scaled by mass.
        vec *= UnityEngine.Random.Range(minZnach, maxZnach);
        b.AddForce(vec * b.mass, ForceMode2D.Impulse);

        // Scales the 70-frame lifetime; for example, k_timeLiveOskolok 1.5 gives 105 Updates.
        timeLive = Mathf.RoundToInt(ClassLevelController.LevelController.k_timeLiveOskolok * timeLive);
        fadeOut *= ClassLevelController.LevelController.k_FadeOutOskolok;
    }


    public override void Update() {
        base.Update();
        // Spins speedRotate degrees per frame in the chosen direction, and not while paused.
        if (!isConnected && !ClassLevelController.LevelController.isPause) {
            transform.Rotate(Vector3.forward * speedRotate * coursRotate);
        }
        // Fade starts only when the counter reaches exactly zero; after that the counter goes
        // negative and never triggers again.
        if ((--timeLive) == 0) {
            StartCoroutine("Fade");
        }
    }

    System.Collections.IEnumerator Fade() {
        // Alpha falls by fadeOut each fixed step until it is below -fadeOut; with 0.03 that is
        // about 35 steps.
        for (float alpha = 1f; alpha >= -fadeOut; alpha -= fadeOut) {
            Color c = render.material.color;
            c.a = alpha;
            render.material.color = c;
            yield return new WaitForFixedUpdate();
        }
        isLive = false;

        
        // The whole parent group is destroyed, not just this shard.
        if (transform.parent.gameObject != null) {
            Destroy(transform.parent.gameObject);
        }
    }
}
