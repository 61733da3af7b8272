/*
 * Holds global build switches as static fields that other classes read directly, such as IsXiaomi,
 * which swaps the displayed disaster names.
 */
using System;
using UnityEngine;

[Serializable]
public class ClassFlags : MonoBehaviour {

    public static bool IsWaitLoadAdsInLoading = true;
    
    public static bool IsKids = false;
    public static bool IsXiaomi = false;
    public static bool IsEasyLevels = false;
    public static bool IsShowAdsInInterLevels = true;
    public static bool IsShowAdsInMainMenu = true;
    public static bool IsShowButtonsSeeAds = true; // f big
    public static bool IsShowButtonSkip = true;
    public static bool IsShowDebug = false;
    public static bool IsOpenAllLevels = false;
    public static bool IsShowMainMenuAdsInLevel = false; // f - show ads panel in level too
    
    
    public static int CountLevels = 100;
    public static String Build = "48";
    /// <summary>
    /// Static initializers run in textual order, so this uses the values above: "v2." + 100 + "." +
    /// "48" gives "v2.100.48".
    /// </summary>
    public static String Version = "v2." + CountLevels + "." + Build;
}
