/*
 * Credits screen whose one button handler returns to the Menu scene through ClassFade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;

public class ClassCreditsCanvasMenu : MonoBehaviour {


    void Start() {
    }

    public void onClickMenu() {
        ClassFade.LoadLevel("Menu", true);
    }
}
