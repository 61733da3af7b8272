/*
 * Plays a quiet meteor sound for a falling menu object. The sound fades once the object passes one
 * worldScreenSize.y below the origin, and the object is destroyed at seven.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassFlyingFireInMainMenu : ClassBaseObject {

    public SpriteRenderer sr;
    private Vector2 worldScreenSize;
    private ClassSound soundMeteorFly;
    private bool isFadingWas;
    public Rigidbody2D body;

    public override void Start() {
        base.Start();

        // World position of the top-right screen corner; its y scales both thresholds.
        worldScreenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));

        soundMeteorFly = ClassSound.InitAndPlay("meteor", 0.1f, true, false);
    }

    private void FixedUpdate() {

        if (!isFadingWas)
            if (transform.position.y < -worldScreenSize.y * 1) {

                if (soundMeteorFly != null)
                    soundMeteorFly.fading(true);

                isFadingWas = true;
            }

        if (transform.position.y < -worldScreenSize.y * 7) {
            Destroy(this.gameObject);
        }
    }
}
