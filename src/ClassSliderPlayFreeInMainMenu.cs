/*
 * Promo slider that plays on start and toggles its visibility on each video-menu button
 * notification, replaying when shown; the subscription is removed in OnDestroy.
 */
using UnityEngine;

public class ClassSliderPlayFreeInMainMenu : ClassBaseAnimation
{

    public override void Start()
    {
        base.Start();
        playAnimate();
        NotificationCenter.getI.addCallback(ClassButtonVideoMenu.ButtonVideoMenuClicked, buttonVideoMenuClicked);
    }


    private void buttonVideoMenuClicked(object e)
    {
        gameObject.SetActive(!gameObject.activeSelf);
        if (gameObject.activeSelf)
        {
            playAnimate();
        }
    }

    public virtual void clickIconDWS()
    {
        ClassLinks.ClickDWS();
        ClassLinks.Analytic_CkickDws_MAINMENU();
    }
    private void OnDestroy()
    {
        NotificationCenter.getI.removeCallback(ClassButtonVideoMenu.ButtonVideoMenuClicked, buttonVideoMenuClicked);
    }
}
