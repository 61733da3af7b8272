/*
 * Drives a falling fire object that tints the background redder and bursts on its first trigger
 * contact. Until that contact, startFonRed and Update both lower the shared gb and pass it to
 * ClassPicFon as green and blue. The contact runs makeBlow once, which fades the sprite and
 * particles; actionHideParticle ends by clearing isLive. If the object falls far below the screen
 * instead, the background is restored from the current gb and the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClassFlyingFire : ClassDynamicObjects {

    private bool isColliderHappen;
    private int counterFonFlash = 0;
    private bool isStartRedFlash;

    public GameObject fireBlow;

    public ParticleSystem particleYelow;
    public ParticleSystem particleBlack;

    private ParticleSystem.EmissionModule emissionModuleYelow;
    private ParticleSystem.EmissionModule emissionModuleBlack;

    private float curRateYelow;
    private float curRateBlack;

    public SpriteRenderer sr;

    private ClassSound soundMeteorFly;
    private ClassSound soundMeteorBlast;

    private bool isStartBlow;

    public override void Start() {
        base.Start();

        soundMeteorFly = ClassSound.Init("meteor", gameObject);
        soundMeteorFly.play(1, false, false);

        soundMeteorBlast = ClassSound.Init("meteorBlast", null);

        emissionModuleYelow = particleYelow.emission;
        emissionModuleBlack = particleBlack.emission;

        StartCoroutine(startFonRed());
    }

    float speed = 0.005f;
    float gb = 1;
    /// <summary>
    /// Each unpaused fixed step lowers gb by 0.005. Once a contact happens, the loop ends and the
    /// red flash starts once.
    /// </summary>
    IEnumerator startFonRed() {

        while (!isColliderHappen) {

            if (!ClassLevelController.LevelController.isPause) {
                gb -= speed;
                ClassPicFon.PicFon.createFonColor(1, gb, gb);
            }
            yield return new WaitForFixedUpdate();
        }

        if (!isStartRedFlash) {
            ClassPicFon.PicFon.startRedFlash();
            isStartRedFlash = true;
        }
    }

    /// <summary>
    /// Also lowers gb every frame, without the pause check.
    /// </summary>
    public override void Update() {
        base.Update();

        if (!isColliderHappen) {
            gb -= speed;
            ClassPicFon.PicFon.createFonColor(1, gb, gb);
        }
    }

    public override void testOutScreen() {
    }

    public override void FixedUpdate() {
        base.FixedUpdate();

        // Mirrors the render on x every physics step until the blast, flipping the sprite back and
        // forth.
        if (!isStartBlow)
            render.transform.localScale = new Vector2(-render.transform.localScale.x, render.transform.localScale.y);


        if (!isColliderHappen) {
            // This replaces the emptied testOutScreen: below 1.5 screen heights under the origin,
            // the fire leaves without a blast.
            if (transform.position.y < -worldScreenSize.y * 1.5f) {// f how far from fore
                actionIfOutOfScreen();
            }
        }
    }

    public override void actionIfOutOfScreen() {
        base.actionIfOutOfScreen();

        ClassPicFon.PicFon.startStandartColorSmoothlyFromRed(gb);

        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other) {

        if (!isColliderHappen) {
            isColliderHappen = true;
            makeBlow();
        }
    }

    private void makeBlow() {
        isStartBlow = true;

        Instantiate(fireBlow, transform.position, Quaternion.identity);
        Destroy(body);
        Destroy(GetComponent<CircleCollider2D>());

        soundMeteorFly.setStop();
        soundMeteorBlast.play(0.9f, false, false);

        StartCoroutine(actionHideParticle());
        StartCoroutine(actionHideRender());
    }

    private IEnumerator actionHideRender() {
        // Alpha drops by 0.05 per step, so it takes about 20 steps to go from 1 to near 0.
        for (float i = 1; i > 0; i -= 0.05f) {
            Color c = sr.material.color;
            c.a = i;
            sr.material.color = c;
            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator actionHideParticle() {

        curRateYelow = particleYelow.emission.rate.constant;
        curRateBlack = particleBlack.emission.rate.constant;

        // Both rates fall by 2 per step, and the loop stops once either reaches zero. For example,
        // rates of 30 and 20 stop after 10 steps with yellow still at 10.
        while (curRateYelow > 0 && curRateBlack > 0) {

            curRateYelow -= 2;
            curRateBlack -= 2;

            emissionModuleYelow.rate = new ParticleSystem.MinMaxCurve(curRateYelow);
            emissionModuleBlack.rate = new ParticleSystem.MinMaxCurve(curRateBlack);

            yield return new WaitForFixedUpdate();
        }

        
        // curRateBlack is reused as a counter: the values 1 to 39 each wait one fixed step before
        // isLive is cleared.
        curRateBlack = 0;
        while (++curRateBlack < 40) {// f wait for smoke after blow
            yield return new WaitForFixedUpdate();
        }


        isLive = false;


    }

    public override void destroy() {
        base.destroy();
    }
}
