/*
 * Holds a single static flag, IsWasUnityAd, which starts false.
 */
using UnityEngine;

public class ClassUnityAds : MonoBehaviour {

	public static bool IsWasUnityAd = false;
}
