/*
 * Blast trigger. Start plays the sound, scales the circle collider's radius by kRadius and resets
 * the level's lose-wait timer. FixedUpdate counts physics steps. Any overlapping
 * ClassStaticObjects other than parentObj loses its FixedJoint2D at step 8 and receives onBlow
 * with this position and kForce while the count is 9, 10 or 11.
 */
using UnityEngine;

public class ClassBlow : MonoBehaviour {
    public GameObject parentObj;
    public float kForce = 1f;
    public float kRadius = 1f;
    private int timeLiveTrigger;
    private bool isMiddle;
    CircleCollider2D cC;
    public AudioClip soundBlow;

    void Start() {
        ClassSound.InitByAudioClip(soundBlow, null).play(1, true, false);
        cC = GetComponent<CircleCollider2D>();
        cC.radius *= kRadius;
        ClassLevelController.LevelController.resetTimeWaitLose();
    }

    public void onMiddle() {
        if (parentObj != null) {
            isMiddle = true;
            // Only notifies the parent when parentObj is set.
            parentObj.SendMessage("OnMiddleAnimation");
        }
    }

    void FixedUpdate() {
        timeLiveTrigger += 1;
    }

    public void onEnd() {
        DestroyObject(gameObject);
    }

    private void OnTriggerStay2D(Collider2D other) {
        inTrigger(other);
    }

    private void inTrigger(Collider2D other) {
        ClassStaticObjects so = other.gameObject.GetComponent<ClassStaticObjects>();
        if (so != null && so.gameObject != parentObj) {
            // The joint is removed at exactly step 8, so the push from step 9 onward acts on a
            // freed body.
            if (timeLiveTrigger == 8) {
                FixedJoint2D fjOther = so.GetComponent<FixedJoint2D>();
                if (fjOther != null) {
                    DestroyObject(fjOther);
                }
            }
            if (timeLiveTrigger > 8 && timeLiveTrigger < 12) {
                so.onBlow(transform.position, kForce);
            }
        }
    }
}
