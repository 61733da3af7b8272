/*
 * Connects the Button's click to the level controller's reset, and removes all click listeners
 * when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassBtnReset : MonoBehaviour {

    Button reset;

    void Start() {
        reset = GetComponent<Button>();
        reset.onClick.AddListener(() => { OnMouseDown(); });
    }

    void OnMouseDown() {
        ClassLevelController.LevelController.RESET_LEVEL();
        print("ClassBtnReset OnMouseDown");
    }

    void OnDestroy() {
        print("ClassBtnReset OnDestroy");
        reset.onClick.RemoveAllListeners();
    }
}
