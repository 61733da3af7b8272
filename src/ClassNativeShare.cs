/*
 * Opens the Android share sheet through JNI: it builds an ACTION_SEND intent carrying plain text
 * and starts it from the activity that hosts the Unity player.
 */
using UnityEngine;

public class ClassNativeShare : MonoBehaviour {
    public string ScreenshotName = "screenshot.png";


    public void ShareScreenshotWithText(string text) {
        // Passes fixed strings to Share.
        Share("здесь само письмо", "", "", "здесь тема письма");
    }


    public void Share(string shareText, string imagePath, string url, string subject = "") {
        string subjectSend = "Check out a funny Android game #DisasterWillStrike2 :)";
        string urlSend = "https://play.google.com/store/apps/details?id=com.renvivan.dws2pb";

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        // setAction, setType and putExtra return the intent, which is why each call uses
        // Call<AndroidJavaObject>.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Check out a funny Android game :)");

        // The body text is subjectSend, then a blank line, then urlSend.
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), subjectSend + "\n\n" + urlSend);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
