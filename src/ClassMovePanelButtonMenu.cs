/*
 * A story panel that hides below the screen with an exponential ease. It turns itself on or off
 * each time the video-menu button is clicked.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class ClassMovePanelButtonMenu : ClassBasePartStory {

    public override void Start () {
        base.Start();
        easeType = iTween.EaseType.easeOutExpo;

        // The callback stays registered while the panel is inactive, so the next click turns the
        // panel back on; only OnDestroy removes it.
        NotificationCenter.getI.addCallback(ClassButtonVideoMenu.ButtonVideoMenuClicked, buttonVideoMenuClicked);
    }

    private void buttonVideoMenuClicked(System.Object e) {
        gameObject.SetActive(!gameObject.activeSelf);
    }


    public override Vector3 getPointOutOfScreen() {

        float selfHeight = this.GetComponent<RectTransform>().rect.size.y / 100f;

        // A rect height of 200 with worldScreenSize.y of 5 gives selfHeight 2 and hiddenY -9.
        float hiddenY = -worldScreenSize.y - selfHeight * 2f;//за слайдером в мат координатах!
        return new Vector3(transform.position.x, hiddenY, transform.position.z);
    }



    void OnDestroy() {
        NotificationCenter.getI.removeCallback(ClassButtonVideoMenu.ButtonVideoMenuClicked, buttonVideoMenuClicked);
    }



}
