/*
 * Destroys its own GameObject whenever stopAnimate is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClassIskra : MonoBehaviour {
    public void stopAnimate() {
        DestroyObject(this.gameObject);
    }
}
