/*
 * A button that records where it was clicked, reports a more-games click and creates the promo
 * slider prefab from Resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassMoreGames : ClassBaseButton {
    public static string FROM_WHERE = string.Empty;
    public string fromWhereForSlider = string.Empty;


    public void clickPromo() {
        // A static field, so it holds the source of the most recent click for any reader.
        FROM_WHERE = fromWhereForSlider;
        ClassLinks.SendStatistic(ClassLinks.CLICK_MOREGAMES, fromWhere);
        Instantiate(Resources.Load("sliderPromo"));
    }



}
