/*
 * Logs a console message when the UI event system selects this object or the mouse is pressed over
 * its collider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClassMouseLayer : MonoBehaviour, ISelectHandler {
    public void OnSelect(BaseEventData eventData) {
        print("ClassMouseLayer OnSelect");
    }

    public void OnMouseDown() {
        print("ClassMouseLayer OnMouseDown");
    }
}
