/*
 * A popup that slides in over a darkening backdrop panel while the game is paused. Awake records
 * the scale and hides the popup at zero scale. Start prepares sounds, pauses all sounds and begins
 * fading the panel in. A few Updates later, waitABit restores the scale, pauses the game and
 * tweens the popup to the centre. clickClose tweens it back to where it started and fades out and
 * destroys the panel. stopedInHome then resumes the game and destroys mainParent. The destroy
 * override resumes sounds.
 */
using System.Collections;
using UnityEngine;


public class ClassBaseMenuSlider : ClassBaseGameObject {
    protected Vector3 centerPos;
    protected Vector3 upPos;
    public GameObject mainParent;
    public GameObject panel;
    private CanvasRenderer panelRender;
    private bool isMoveUp;
    protected bool isMoveToCenter;
    private bool isChangingAlphaPanelToBlack;
    private bool isChangingAlphaPanelTo0;
    protected Vector3 startScale;
    private bool isWaitABitWas;
    public bool isStopedInCenterWas = false;
    public AudioClip soundSliderStart;
    public AudioClip soundSliderOver;
    private ClassSound soundSliderStartPlay;
    private ClassSound soundSliderOverPlay;
    /// <summary>
    /// Counted in Update calls, not seconds. With 6, waitABit runs on the seventh Update, when
    /// timeWaitStart becomes 7.
    /// </summary>
    public int timerStart = 6;
    private int timeWaitStart;

    public override void Start() {
        base.Start();
        soundSliderStartPlay = ClassSound.InitByAudioClip(soundSliderStart, null);
        soundSliderOverPlay = ClassSound.InitByAudioClip(soundSliderOver, null);
        panelRender = panel.GetComponent<CanvasRenderer>();
        panelRender.SetAlpha(0);
        isChangingAlphaPanelToBlack = true;
        ClassSound.SetPauseAll();
    }

    void Awake() {
        // Awake runs before Start and before any Update, so the authored scale is saved before it
        // is set to zero.
        startScale = transform.localScale;
        transform.localScale = new Vector3(0, 0, 0);
    }

    public virtual void waitABit() {
        ClassBaseGameObject.SetPauseResumeGameToAll(true);
        transform.localScale = startScale;
        // Centre is the world origin in x and y. It keeps the current z so the popup stays on its
        // depth layer.
        centerPos = new Vector3(0, 0, transform.position.z);
        // The position held before the tween starts is where clickClose sends the popup back.
        upPos = transform.position;
        isMoveToCenter = true;
        Hashtable ht = new Hashtable();
        ht.Add("position", centerPos);
        ht.Add("time", 0.7f);
        ht.Add("looptype", iTween.LoopType.none);
        // Timescale is ignored so the tween still runs while the game is paused.
        ht.Add("ignoretimescale", true);
        // iTween calls the named method on this GameObject when the move finishes.
        ht.Add("oncomplete", "stopedInCenter");
        iTween.MoveTo(gameObject, ht);
        soundSliderStartPlay.play(0.5f, false, false);
        if (ClassPicFon.PicFon != null) {
            ClassPicFon.PicFon.createFonColor(1f, 1f, 1f, true);
        }
    }

    /// <summary>
    /// Overridden with an empty body, so the base version does nothing for this popup.
    /// </summary>
    public override void removeFirstIfOutOfScreen() {
    }

    public override void Update() {
        base.Update();
        if (!isWaitABitWas) {
            timeWaitStart += 1;
            if (timeWaitStart > timerStart) {
                waitABit();
                isWaitABitWas = true;
            }
        }
        if (isChangingAlphaPanelToBlack) {
            float curAlpha = panelRender.GetAlpha();
            curAlpha += 0.05f;
            // The panel gains 0.05 alpha per frame and stops once the next value would reach 0.95,
            // so it rests near 0.9 until stopedInCenter sets 0.95.
            if (curAlpha < 0.95f) {
                panelRender.SetAlpha(curAlpha);
            } else {
                isChangingAlphaPanelToBlack = false;
            }
        }
        
        if (isChangingAlphaPanelTo0) {
            float curAlpha = panelRender.GetAlpha();
            curAlpha -= 0.05f;
            // The panel loses 0.05 alpha per frame. Alpha is not written once it would drop to 0
            // or below; the panel is destroyed instead.
            if (curAlpha > 0) {
                panelRender.SetAlpha(curAlpha);
            } else {
                isChangingAlphaPanelTo0 = false;
                DestroyObject(panel);
            }
        }
    }

    public virtual void clickClose() {
        isMoveUp = true;
        isChangingAlphaPanelTo0 = true;
        isMoveToCenter = false;
        Hashtable ht = new Hashtable();
        ht.Add("position", upPos);
        ht.Add("time", 0.7f);
        ht.Add("ignoretimescale", true);
        ht.Add("oncomplete", "stopedInHome");
        iTween.MoveTo(gameObject, ht);
        soundSliderOverPlay.play(0.25f, false, false);
    }

    public virtual void stopedInCenter() {
        isStopedInCenterWas = true;
        transform.position = centerPos;
        panelRender.SetAlpha(0.95f);
    }

    public virtual void stopedInHome() {
        // The game resumes only when the return tween completes, not when close is clicked.
        ClassBaseGameObject.SetPauseResumeGameToAll(false);
        DestroyObject(mainParent);
    }

    public override void destroy() {
        ClassSound.SetContinueAll();
        base.destroy();
    }


}
