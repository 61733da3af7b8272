using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// When selected, it runs the base handling and then opens the in-level free-play promo through
/// sliderPromo.
/// </summary>
public class ClassPromoButton : ClassBaseButton {
    public ClassPlayFreeInLevel sliderPromo;
    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        sliderPromo.startAnimFree();
    }
}
