/*
 * Static entry point for a single yes/no dialog instance created from the sliderYesNo prefab in
 * Resources. Each Show method creates the instance only when none exists and reuses it otherwise,
 * then forwards the call to the ClassSliderYesNo on Canvas/PanelMove. An optional automatic close
 * waits in real time. OnDestroy clears the static reference, so the next call creates a new
 * instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClassSliderYesNoMain : MonoBehaviour
{
    public static ClassSliderYesNoMain SliderYesNoMain = null;


    static public void Show(string text, bool isShowOk = true, bool isShowClose = true, bool isStartWithMove=true,int timeWaitToClose=0, int fontSize = 30)
    {
        // A second call while the dialog exists replaces its text instead of opening another
        // dialog.
        if (SliderYesNoMain == null)
        {
            //show prefab
            GameObject bufObj = (GameObject)Instantiate(Resources.Load("sliderYesNo"));
            SliderYesNoMain = bufObj.GetComponent<ClassSliderYesNoMain>();
        }
        SliderYesNoMain.setText(text, isShowOk, isShowClose, isStartWithMove, fontSize);
        // A value of 0 or less means no automatic close.
        if (timeWaitToClose > 0)
        {
            SliderYesNoMain.startAutimaticClose(timeWaitToClose);
        }

    }

    static public void ShowPicNoBreakGood()
    {
        if (SliderYesNoMain == null)
        {
            //show prefab
            GameObject bufObj = (GameObject)Instantiate(Resources.Load("sliderYesNo"));
            SliderYesNoMain = bufObj.GetComponent<ClassSliderYesNoMain>();
        }
        SliderYesNoMain.showPicNoBreakGood();
    }

    static public void ShowPicSkip()
    {
        if (SliderYesNoMain == null)
        {
            //show prefab
            GameObject bufObj = (GameObject)Instantiate(Resources.Load("sliderYesNo"));
            SliderYesNoMain = bufObj.GetComponent<ClassSliderYesNoMain>();
        }
        SliderYesNoMain.showPicSkip();
    }

    private void startAutimaticClose(int timeWaitToClose)
    {
        StartCoroutine("waitClose", timeWaitToClose);
    }

    private IEnumerator waitClose(int timeWaitToClose)
    {
        // Real time is used so the close still happens while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(timeWaitToClose);
        Close();
    }

    public static void Close()
    {
        // Does nothing when no dialog exists.
        if (SliderYesNoMain != null)
        {
            SliderYesNoMain.close();
        }
    }

    private void showPicNoBreakGood()
    {
        // Depends on the prefab having a Canvas child with a PanelMove child that carries
        // ClassSliderYesNo.
        transform.Find("Canvas").Find("PanelMove").GetComponent<ClassSliderYesNo>().showPicNoBreakGood();
    }

    private void showPicSkip()
    {
        transform.Find("Canvas").Find("PanelMove").GetComponent<ClassSliderYesNo>().showPicSkip();
    }

    private void setText(string text, bool isShowOk = true, bool isShowClose = true, bool isStartWithMove=true, int fontSize = 30)
    {
        transform.Find("Canvas").Find("PanelMove").GetComponent<ClassSliderYesNo>().setText(text, isShowOk, isShowClose, isStartWithMove, fontSize);
    }


    private void close()
    {
        transform.Find("Canvas").Find("PanelMove").GetComponent<ClassSliderYesNo>().clickClose();
    }

    private void OnDestroy()
    {
        print("ClassSliderYesNoMain OnDestroy");
        SliderYesNoMain = null;
    }
}
