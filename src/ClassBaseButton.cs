/*
 * Base behaviour for UI buttons. Start finds the Image and Button on the same object. The pointer
 * handlers play a click sound and keep one static IsMouseDown flag shared by every button:
 * selection sets it, and pointer-up or click clears it. Each handler ignores events while the
 * Button is not interactable. Two coroutines fade the image's alpha down or up one step per frame,
 * call an overridable end hook, and then destroy the object by default. Subclasses override
 * TaskOnClick, playSoundOnClick and the end hooks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;

public class ClassBaseButton : ClassMyObject, ISelectHandler, IPointerClickHandler, IPointerUpHandler {
    [HideInInspector]
    public Image bImage;
    [HideInInspector]
    public Button but;
    /// <summary>
    /// Per-instance copies of the ClassLinks identifiers. Because they are public serialized
    /// fields, a value set in the Inspector replaces the initializer.
    /// </summary>
    public string MENU = ClassLinks.MENU;
    public string INTERLEVEL = ClassLinks.INTERLEVEL;
    public string LEVEL = ClassLinks.LEVEL;
    public string SELECTOR = ClassLinks.SELECTOR;
    public string SHOP = ClassLinks.SHOP;
    public string PROMO_SELECTOR = ClassLinks.PROMO_SELECTOR;
    public string PROMO_LEVEL = ClassLinks.PROMO_LEVEL;
    public string PAUSE = ClassLinks.PAUSE;
    public string MENU_SOCIAL = ClassLinks.MENU_SOCIAL;

    public string fromWhere = string.Empty;
    /// <summary>
    /// Static, so one flag serves every button at once rather than one per instance.
    /// </summary>
    public static bool IsMouseDown = false;

    public override void Start() {
        base.Start();
        // GetComponent on the CanvasRenderer returns components of this same GameObject. Without a
        // CanvasRenderer, bImage and but stay null, and the handlers that read but.interactable
        // need but to be set.
        if (GetComponent<CanvasRenderer>() != null) {
            bImage = GetComponent<CanvasRenderer>().GetComponent<Image>();
        }
        if (GetComponent<CanvasRenderer>() != null) {
            but = GetComponent<CanvasRenderer>().GetComponent<Button>();
        }
    }

    //IPointerClickHandler
    public virtual void OnPointerClick(PointerEventData eventData) {
        // A click on a non-interactable button returns here, so no sound plays and IsMouseDown
        // keeps its value.
        if (!but.interactable) { return; }
        IsMouseDown = false;
        playSoundOnClick();
    }

    public virtual void playSoundOnClick() {
        ClassSound.InitAndPlay("clickBut", 0.5f, true, false);
    }

    public virtual void TaskOnClick() {
    }
    //IPointerClickHandler - END

    //IPointerUpHandler
    public virtual void OnPointerUp(PointerEventData eventData) {
        if(!but.interactable) { return; }
        IsMouseDown = false;
    }
    //IPointerUpHandler - END

    //ISelectHandler
    public virtual void OnSelect(BaseEventData eventData) {
        if (!but.interactable) { return; }
        // The flag is set on selection, not on pointer-down. OnPointerUp or OnPointerClick clears
        // it.
        IsMouseDown = true;
    }

    //ISelectHandler - END


    public void startAlphaTo0(bool isDestory = true, float step = 0.08f) {
        // The fade is skipped entirely on an inactive object, so neither the end hook nor the
        // destroy runs.
        if (gameObject.activeSelf) {
            StartCoroutine(setAlpha0(isDestory, step));
        }
    }

    public IEnumerator setAlpha0(bool isDestory = true, float step = 0.08f) {
        if (bImage != null) {
            // With the default step of 0.08, the loop writes 1, 0.92, … down to about 0.04, about
            // 13 frames, then stops before going negative.
            for (float i = 1f; i >= 0; i -= step) {
                Color c = bImage.color;
                c.a = i;
                bImage.color = c;
                // There is one step per frame, so the fade's duration depends on the frame rate
                // rather than on elapsed time.
                yield return new WaitForEndOfFrame();
            }
        }
        // The end hook sets alpha to exactly 0, because the loop's last value is not 0. It runs
        // even when there is no image, and before the optional destroy.
        endActionAlpha0();
        if (isDestory) {
            Destroy(gameObject);
        }
    }

    public virtual void endActionAlpha0() {
        if (bImage != null) {
            Color c = bImage.color;
            c.a = 0;
            bImage.color = c;
        }
        StopCoroutine(setAlpha0(true));
    }

    public void startAlphaTo1(bool isDestory = true, float step = 0.08f) {
        if (gameObject.activeSelf) {
            StartCoroutine(setAlpha1(isDestory, step));
        }
    }

    public IEnumerator setAlpha1(bool isDestory = true, float step = 0.08f) {
        if (bImage != null) {
            // With step 0.08, the loop writes 0, 0.08, … up to about 0.96, and endActionAlpha1
            // then sets exactly 1.
            for (float i = 0f; i <= 1; i += step) {
                Color c = bImage.color;
                c.a = i;
                bImage.color = c;
                yield return new WaitForEndOfFrame();
            }
        }
        endActionAlpha1();
        // By default the object is destroyed even after fading in, so pass false to keep it.
        if (isDestory) {
            Destroy(gameObject);
        }
    }

    private void OnMouseDown() {
        print("ClassBaseButton OnMouseDown!!!!!!");
        bImage.color = new Color(0.8f, 0.8f, 0.8f);
    }

    public virtual void endActionAlpha1() {
        if (bImage != null) {
            Color c = bImage.color;
            c.a = 1;
            bImage.color = c;
        }
        StopCoroutine(setAlpha0(true));
    }
}
