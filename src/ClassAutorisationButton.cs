/*
 * Keeps the button interactable only while the Social local user is authenticated, checked every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassAutorisationButton : ClassBaseObject
{

    public Button but;

    void Update()
    {
        if(but.interactable != Social.localUser.authenticated)
        {
            but.interactable = Social.localUser.authenticated;
        }
    }
}
