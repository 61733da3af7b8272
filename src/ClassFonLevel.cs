/*
 * Publishes the live level background object through the static FonLevel, which is set in Start
 * and cleared on destroy.
 */
using UnityEngine;

public class ClassFonLevel : MonoBehaviour {

    public static ClassFonLevel FonLevel = null;
    private int pauseBeforSounds = 0;
    private int timerBeforSounds = 0;

    private void Start() {
        FonLevel = this;
    }

    private void OnDestroy() {
        FonLevel = null; // f instance null
    }

}
