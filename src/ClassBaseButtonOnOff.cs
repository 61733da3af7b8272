/*
 * Two-state button in which each click flips isModeOff and shows spriteOn or spriteOff through the
 * Image's overrideSprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClassBaseButtonOnOff : ClassBaseButton
{
    public ClassBaseButtonOnOff() { }
    /// <summary>
    /// 1 means off and 0 means on. changeMode treats any value other than 1 as on and switches to
    /// off. A value set in the inspector changes no sprite until setModeOn or setModeOff runs.
    /// </summary>
    public int isModeOff = 0;
    public Sprite spriteOff;
    public Sprite spriteOn;

    public override void Start()
    {
        base.Start();
    }

    public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        changeMode();
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
    }

    public virtual void changeMode()
    {
        if (isModeOff == 1)
            setModeOn();
        else
            setModeOff();
    }

    public virtual void setModeOn()
    {
        isModeOff = 0;
        GetComponent<CanvasRenderer>().GetComponent<Image>().overrideSprite = spriteOn;
    }

    public virtual void setModeOff()
    {
        isModeOff = 1;
        GetComponent<CanvasRenderer>().GetComponent<Image>().overrideSprite = spriteOff;
    }
}
