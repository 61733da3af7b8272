/*
 * Shows the level number from level 2 onward. It slides away after 149 fixed steps or when a
 * disaster is selected, whichever comes first, and is then destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class ClassNumLevel : MonoBehaviour {
    private Coroutine hideCoroutine;

	void Start () {
        // Level 1 and lower levels never show the number.
        if (ClassLevelController.NumLevel > 1) {
            hideCoroutine = StartCoroutine(waitBeforHideNumLevel());
            NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_SELECTED, startAlpha0);
        } else {
            gameObject.SetActive(false); //numLevelObj
        }
    }

    IEnumerator waitBeforHideNumLevel() {
        // Runs from 1 to 149, so 149 fixed steps pass before the hide starts.
        for (int t = 1; t < 150; t++) {
            yield return new WaitForFixedUpdate();
        }
        startAlpha0(null);
    }

    public void startAlpha0(UnityEngine.Object sender = null) {
        // Unsubscribing and stopping the timer here means only the first trigger starts the hide
        // tween.
        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_SELECTED, startAlpha0);
        if (hideCoroutine != null) {
            StopCoroutine(hideCoroutine);
            hideCoroutine = null;
        }

        Hashtable ht = new Hashtable();
        // Moves to 1.33 times the current y over 2 seconds, whatever the time scale: y = 3 goes to
        // 3.99, y = 0 stays put, and a negative y moves down.
        ht.Add("position", new Vector3(transform.position.x, transform.position.y*1.33f, transform.position.z));
        ht.Add("time", 2f);
        ht.Add("looptype", iTween.LoopType.none);
        ht.Add("ignoretimescale", true);
        ht.Add("oncomplete", "stopedInCenter");
        iTween.MoveTo(gameObject, ht);
    }

    /// <summary>
    /// iTween calls this by name when the tween completes.
    /// </summary>
    void stopedInCenter() {
        DestroyObject(gameObject);
    }

    

    void Update () {
		
	}

    void OnDestroy() {
        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_SELECTED, startAlpha0);
        if (hideCoroutine != null) {
            StopCoroutine(hideCoroutine);
            hideCoroutine = null;
        }
    }


}
