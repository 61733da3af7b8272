/*
 * Places a hint over the first disaster icon once the scene has settled, and removes the hint
 * shortly after a disaster is selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class ClassHintText : MonoBehaviour {

    void Start() {
        StartCoroutine(waitABit());
    }

    IEnumerator waitABit() {
        // Waits 15 physics steps before reading the icon position and subscribing.
        for (int t = 0; t < 15; t++) {
            yield return new WaitForFixedUpdate();
        }

        Vector3 posIcon = ClassIconController.IconController.getIcon(0).transform.position;

        transform.position = posIcon;
        NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_SELECTED, iconSelected);
    }


    void iconSelected(System.Object sender) {

        StartCoroutine(waitABit2());

    }

    /// <summary>
    /// After a selection the hint stays for two more fixed steps, then unsubscribes and destroys
    /// itself.
    /// </summary>
    IEnumerator waitABit2() {
        for (int t = 0; t < 2; t++) {
            yield return new WaitForFixedUpdate();
        }
        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_SELECTED, iconSelected);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Also unsubscribes when the hint is destroyed before any selection.
    /// </summary>
    void OnDestroy() {
        NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_SELECTED, iconSelected);
    }



}
