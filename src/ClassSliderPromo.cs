using UnityEngine;

/// <summary>
/// Promo slider that, after the base wait, marks its three buttons as coming from more-games, and
/// on close also posts CLICK_CLOSE_CLIDER_PROMO with itself as sender.
/// </summary>
public class ClassSliderPromo : ClassBaseMenuSlider
{
    public static string CLICK_CLOSE_CLIDER_PROMO = "CLICK_CLOSE_CLIDER_PROMO";

    public ClassBaseButton but_dws;
    public ClassBaseButton but_pancho;
    public ClassBaseButton but_pancho2;

    // Use this for initialization
    public override void Start()
    {
        base.Start();
    }


    public override void waitABit()
    {
        base.waitABit();
        but_dws.fromWhere = ClassMoreGames.FROM_WHERE;
        but_pancho.fromWhere = ClassMoreGames.FROM_WHERE;
        but_pancho2.fromWhere = ClassMoreGames.FROM_WHERE;
    }



    public override void clickClose()
    {
        base.clickClose();
        NotificationCenter.getI.postNotification(CLICK_CLOSE_CLIDER_PROMO, this);
    }

}
