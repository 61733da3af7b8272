/*
 * A single overlay sprite, created from the objOblGradd prefab on first Instance access, that
 * waits above the screen. startGoObj slides it down partly into view, and startHideObj slides it
 * back up and destroys it.
 */
using System.Collections;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class ClassObjGrad : MonoBehaviour {
    private static ClassObjGrad m_Instance = null;
    private float startPosY;
    private float endPosY;

    public static ClassObjGrad Instance {
        get {
            if (m_Instance == null) {
                GameObject goPlane = (GameObject)Instantiate(Resources.Load("objOblGradd"));
                // Instantiate has already run Awake, which sets m_Instance.
                m_Instance = goPlane.GetComponent<ClassObjGrad>();
            }
            return m_Instance;
        }
    }

    void Awake() {
        m_Instance = this;
        // Replaces the prefab's sprite with the device-specific sprite from Resources/Sprites.
        String nameImageInResources = GetComponent<SpriteRenderer>().sprite.name;
        String realName = ClassGameManager.Instance.getRealNameImageForDevice(nameImageInResources);
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/" + realName);
        print("ClassObjGrad realName=" + realName);

        if (ClassGameManager.Instance.isLowDevice) {
            // Scaling happens before the bounds are read, so the positions below use the enlarged
            // size.
            transform.localScale *= 1.5f;
        }

        Vector3 TR = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        float hgt = GetComponent<Renderer>().bounds.extents.y;
        // extents.y is half the height. The start puts the bottom edge 0.15 half-heights above the
        // top of the screen, and the end is 1.75 half-heights lower, so 1.6 of the 2 half-heights
        // show. With the screen top at 5 and hgt 2, start is 7.3 and end is 3.8.
        startPosY = TR.y + hgt*1.15f;
        endPosY = startPosY - hgt*1.75f;

        transform.position = new Vector2(0, startPosY);
    }

    public void startGoObj() {
        // Stopping any running tween first keeps a slide down and a slide up from running at once.
        iTween.Stop(gameObject);

        Hashtable ht = new Hashtable();
        ht.Add("position", new Vector3(0, endPosY, 0));
        ht.Add("time", 5f);
        ht.Add("looptype", iTween.LoopType.none);
        // Follows Time.timeScale, so the slide pauses while time is stopped.
        ht.Add("ignoretimescale", false);
        ht.Add("oncomplete", "stopedGo");
        iTween.MoveTo(gameObject, ht);
    }

    public void startHideObj() {
        iTween.Stop(gameObject);

        Hashtable ht = new Hashtable();
        ht.Add("position", new Vector3(0, startPosY, 0));
        ht.Add("time", 3.5f);
        ht.Add("looptype", iTween.LoopType.none);
        ht.Add("ignoretimescale", false);
        ht.Add("oncomplete", "stopedHide");
        iTween.MoveTo(gameObject, ht);
    }

    void stopedGo() {
        iTween.Stop(gameObject);
    }

    void stopedHide() {
        iTween.Stop(gameObject);
        // Destroying triggers OnDestroy, which clears the instance, so the next Instance access
        // builds a new one.
        Destroy(gameObject);
    }

    void OnDestroy() {
        // Uses Unity's implicit bool check on the object.
        if (gameObject) {
            iTween.Stop(gameObject);
        }
        m_Instance = null;
    }



}
