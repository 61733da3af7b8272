/*
 * At start, registers for ButtonVideoMenuClicked so each notification toggles this button's active
 * state. OnDestroy removes the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassBaseButtonHideIfVideoMenuMode : ClassBaseButton
{
    public ClassBaseButtonHideIfVideoMenuMode(){ }
    public override void Start()
    {
        base.Start();

        NotificationCenter.getI.addCallback(ClassButtonVideoMenu.ButtonVideoMenuClicked, buttonVideoMenuClicked);
    }

    public virtual void buttonVideoMenuClicked(object e)
    {
        // The callback stays registered while the object is inactive, which lets the next
        // notification switch it back on.
        gameObject.SetActive(!gameObject.activeSelf);
    }

    void OnDestroy()
    {
        NotificationCenter.getI.removeCallback(ClassButtonVideoMenu.ButtonVideoMenuClicked, buttonVideoMenuClicked);
    }
}
