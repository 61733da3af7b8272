/*
 * After the base button setup, the button hides itself when running on the iPhone player platform.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class ClassGoogleplayButton : ClassBaseButton {
    public override void Start() {

        base.Start();

        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            gameObject.SetActive(false);
        }
    }

}
