/*
 * Static helpers that report clicks on three kinds of button as Unity Analytics custom events.
 * Each event is tagged with the screen the click came from: main menu, between levels, or in a
 * level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class ClassStatistic : MonoBehaviour
{
	private static string CLICK_SNAILBOB2 = "CLICK_SNAILBOB2";

	private static string CLICK_PANCHO = "CLICK_PANCHO";

	private static string CLICK_PW = "CLICK_PW";

	private static string MAIN_MENU = "MAIN_MENU";

	private static string INTER_LEVEL = "INTER_LEVEL";

	private static string LEVEL = "LEVEL";

	private static string ANDROID = "ANDROID";

	private static string IOS = "IOS";

	public static void clickPWFromMainMenu()
	{
		SendStatistic(CLICK_PW, MAIN_MENU);
	}

	public static void clickPWFromInterLevel()
	{
		SendStatistic(CLICK_PW, INTER_LEVEL);
	}

	public static void clickPWFromLevel()
	{
		SendStatistic(CLICK_PW, LEVEL);
	}

	public static void clickSnailBobFromMainMenu()
	{
		SendStatistic(CLICK_SNAILBOB2, MAIN_MENU);
	}

	public static void clickSnailBobFromInterLevel()
	{
		SendStatistic(CLICK_SNAILBOB2, INTER_LEVEL);
	}

	public static void clickPanchoFromMainMenu()
	{
		SendStatistic(CLICK_PANCHO, MAIN_MENU);
	}

	public static void clickPanchoFromInterLevel()
	{
		SendStatistic(CLICK_PANCHO, INTER_LEVEL);
	}

	/// <summary>
	/// The event is named by what and carries a single parameter whose key is the screen and whose
	/// value is the platform. For example, clickPWFromMainMenu on iPhone sends CLICK_PW with
	/// {MAIN_MENU: IOS}.
	/// </summary>
	private static void SendStatistic(string what, string where)
	{
		// Every platform other than iPhone, the editor included, is reported as ANDROID.
		string os = ANDROID;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			os = IOS;
		}
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add(where, os);
		Analytics.CustomEvent(what, dictionary);
	}
}
