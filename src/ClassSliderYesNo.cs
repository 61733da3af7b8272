/*
 * Yes/no dialog panel. It locks shop scrolling while open and unlocks it on close. setText picks
 * the text, font size, visible buttons and whether the panel slides in. A close asked for before
 * the panel has stopped in the centre is held in isNeedClose and replayed from stopedInCenter.
 * clickOk posts its notification and then closes, so an accepted dialog also sends
 * SliderYesNo_CLICK_CLOSE.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassSliderYesNo : ClassBaseMenuSlider
{
    public static string SliderYesNo_CLICK_OK = "SliderYesNo_CLICK_OK";
    public static string SliderYesNo_CLICK_CLOSE = "SliderYesNo_CLICK_CLOSE";
   
    public Text textMain;
    public Button butOk;
    public Button butClose;
    public GameObject picNoBreakGood;
    public GameObject picSkip;


	/// <summary>
	/// Set when a close comes in before the panel has reached the centre.
	/// </summary>
	private bool isNeedClose=false;
	private bool isStartWithMove=true;

	// Use this for initialization
	public override void Start () {
		base.Start ();
        ClassShopScroll.IsLockMove = true;
    }

    public void setText(string text,bool isShowOk = true,bool isShowClose = true,bool isStartWithMove=true,int fontSize=30)
    {
        textMain.fontSize = fontSize;
        textMain.text = text;
        // Both the image and the Button component are switched, so a hidden button cannot be
        // clicked either.
        butOk.image.enabled = isShowOk; 
        butClose.image.enabled = isShowClose;
        butOk.enabled = isShowOk;
        butClose.enabled = isShowClose;
        this.isStartWithMove=isStartWithMove;
    }

    public void showPicNoBreakGood()
    {
        print("ClassSliderYesNo showPicNoBreakGood!!");
        picNoBreakGood.SetActive(true);
        textMain.text = string.Empty;
        butOk.image.enabled = true;
        butOk.enabled = true;
        butClose.image.enabled = false;
        butClose.enabled = false;
    }

    public void showPicSkip()
    {
        print("ClassSliderYesNo showPicSkip!!");
        picSkip.SetActive(true);
        textMain.text = string.Empty;
        butOk.image.enabled = true;
        butOk.enabled=true;
        butClose.image.enabled = false;
        butClose.enabled = false;
    }

	public override void waitABit ()
	{
		if (isStartWithMove) {
			base.waitABit ();

		} else {
			// Without the slide, the game is paused and the panel is placed at the centre at once,
			// with its current position kept as upPos.
			ClassBaseGameObject.SetPauseResumeGameToAll (true);
			transform.localScale=startScale;
			upPos = transform.position;
			centerPos = new Vector3 (0, 0, transform.position.z);
			transform.position=centerPos;
			stopedInCenter ();
		}
	}

	public void clickOk() {
		NotificationCenter.getI.postNotification (SliderYesNo_CLICK_OK, this);
		clickClose ();
	}

	public override void clickClose ()
	{
		// Closing runs only after the panel has stopped in the centre; otherwise it is deferred.
		if (isStopedInCenterWas) {
			base.clickClose ();
			NotificationCenter.getI.postNotification (SliderYesNo_CLICK_CLOSE, this);
            ClassShopScroll.IsLockMove = false;
		} else {
			isNeedClose = true;
		}
	}

    public override void stopedInCenter()
    {
        base.stopedInCenter();
        if (isNeedClose)
        {
            clickClose();
        }
    }


    public override void stopedInHome ()
	{
		base.stopedInHome ();
		print ("ClassSliderYesNo stopedInHome");
	}

}
