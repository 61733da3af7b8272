/*
 * Runs a disaster icon that the player selects, starts and stops by clicking near it. Each
 * instance joins a shared static list and listens for the level's mouse-down and mouse-up
 * notifications. Those handlers only record whether the cursor lies within 0.9 world units.
 * TestMouseNeast then hands the click to the closest flagged icon. From there setActivate,
 * setStartDisaster, setDeactivate and setDisasterOver move the icon through the selected, started
 * and over states, posting notifications and driving the outline, sounds and an optional countdown
 * that FixedUpdate ticks down to timerOver. Static fields are shared by every icon, and
 * ClearStatic resets two of them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClassBaseIconDisaster : ClassBaseGameObject
{
	public static string DISASTER_OVER		= "DISASTER_OVER";
	public static string DISASTER_SELECTED	= "DISASTER_SELECTED";
	public static string DISASTER_UNSELECTED= "DISASTER_UNSELECTED";
	public static string MOUSE_DOWN_HAPPENED= "MOUSE_DOWN_HAPPENED";
	public static string DISASTER_START		= "DISASTER_START";

	[HideInInspector]
	public bool isWithTimer;
	protected bool isActivate;
	[HideInInspector]
	public bool isStarted;
	private bool isStartTimer;
	/// <summary>
	/// timeWork is the number of remaining ticks, startTimer keeps the full duration so the display
	/// can be scaled to 0–10, and stepTimer counts fixed steps between ticks.
	/// </summary>
	[HideInInspector]
	public int timeWork, stepTimer, startTimer;
	public Text textTimerW;
	public Text textTimerB;
	
	private Vector3 lastPos;

	[HideInInspector]
	public bool isMouseEvent, isMousePress;
	[HideInInspector]
	public float distMouse;
	
	//static array to find near object by mouse click
	public static ArrayList ArrIconDisasterObjClass=new ArrayList();

	public AudioClip soundSelect;
	public AudioClip soundAction;
	public AudioClip soundTimerOver;
	public AudioClip soundTimer;
	public AudioClip soundButton;
	public AudioClip soundStandartStart;
	[HideInInspector]
	public ClassSound soundSelectPlay, soundActionPlay, soundTimerOverPlay, soundTimerPlay, soundButtonPlay;
	public bool isLoopSoundAction, isLoopSoundSelect;
	public float volumeSelect=1, volumeAction=1, volumeTimerOver=1, volumeTimer=1, volumeButton=1, volumeStandartStart=1;

	/// <summary>
	/// Holds the last value shown on the timer so the warning sound plays once per displayed value;
	/// -1 means nothing has been shown yet.
	/// </summary>
	public float oldValueTimer=-1;

	//static - the object who is active now
	protected static GameObject ActivatedIcon=null;
	public static GameObject StartedIcon=null;

	// differ next one RealFall at z=0
	//0 - picFon
	//1 - icon design
	//2 A - title disaster
	//3 buttons
	//4 Area epidems
	private static int LayerOrder=2;

	private float startScale;

	[HideInInspector]
	public string nameDisaster=string.Empty;
	[HideInInspector]
	//native name of disaster
	public string nameDisasterEnglish=string.Empty;

	public GameObject picObvodka;
	public Vector2 tempPos;
	[HideInInspector]
	public static string NAME_DISASTER_HAIL="HAIL";
	[HideInInspector]
	public static string NAME_DISASTER_FLOOD="FLOOD";
	[HideInInspector]
	public static string NAME_DISASTER_LANDSLIDE="LANDSLIDE";

	/// <summary>
	/// The outline is drawn 5% larger than the icon so that it shows as a rim around it.
	/// </summary>
	private float scaleForObvodka	=1.05f;
	private float alphaMinFlash		=0.2f;

	private bool isStartFlash=false;
	private int pauseFlash=0;
	private int countFlash=0;
	private float curAlphaFlash=1;
	//open/close icons
	private bool isOpen=true;
	/// <summary>
	/// Set when a click reaches an open icon; in this class only ClearStatic resets it.
	/// </summary>
	public static bool IsMouseEventHappened=false;

	public override void Start () {
		base.Start ();
		soundSelectPlay = ClassSound.InitByAudioClip(soundSelect,		gameObject);
		soundActionPlay = ClassSound.InitByAudioClip(soundAction,		gameObject);
		soundTimerOverPlay = ClassSound.InitByAudioClip(soundTimerOver,	gameObject);
		soundTimerPlay = ClassSound.InitByAudioClip(soundTimer,			gameObject);
		soundButtonPlay = ClassSound.InitByAudioClip(soundButton,		gameObject);
		//add to array to find near icon
		ArrIconDisasterObjClass.Add(this);
		//event for into events for dispshare
		NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDown);	
		NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_UP, mouseUp);	

		// The outline stays hidden until the icon is selected or started.
		picObvodka.SetActive(false);

		// An assigned timer text marks the icon as timed; only textTimerW is checked, so both
		// texts are expected to be assigned together.
		if(textTimerW!=null) {
			textTimerW.enabled=false;
			textTimerB.enabled=false;
			isWithTimer=true;
		}

		// The original scale is kept so selection can enlarge the icon by 10% and setDeactivate
		// can restore the exact size.
		startScale = transform.localScale.x;
	}


	private void showObvodkaRed() {
		// Each highlight raises the shared LayerOrder by 2, putting the outline at LayerOrder and
		// the icon one above, so the latest highlighted icon draws over earlier ones. Starting
		// from 2, the first highlight gives outline 4 and icon 5, and the next gives 6 and 7.
		LayerOrder+=2;
		picObvodka.SetActive(true);
		picObvodka.transform.localScale=new Vector3(scaleForObvodka, scaleForObvodka, scaleForObvodka);
		picObvodka.GetComponent<SpriteRenderer>().color=Color.red;
		picObvodka.GetComponent<SpriteRenderer>().sortingOrder=LayerOrder;
		render.sortingOrder=LayerOrder+1;
	}
	private void showObvodkaYellow() {
		LayerOrder+=2;
		picObvodka.SetActive(true);
		picObvodka.transform.localScale=new Vector3(scaleForObvodka, scaleForObvodka, scaleForObvodka);
		picObvodka.GetComponent<SpriteRenderer>().color=Color.yellow;
		picObvodka.GetComponent<SpriteRenderer>().sortingOrder=LayerOrder;
		render.sortingOrder=LayerOrder+1;
	}

	/// <summary>
	/// Resets the flash counters and restores full alpha on both the icon and the outline
	/// materials.
	/// </summary>
	private void stopFlash() {
		countFlash=0;
		pauseFlash=0;
		isStartFlash=false;
		curAlphaFlash=1;
		Color myCol = render.material.color;
		myCol.a=1;
		render.material.color=myCol;
		picObvodka.GetComponent<SpriteRenderer>().material.color=myCol;
	}

	public override void Update () {
		base.Update ();
		// While flashing, alpha toggles between 1 and alphaMinFlash on every third frame. After 8
		// toggles stopFlash restores full opacity, so one flash lasts 24 frames. The exact float
		// comparison holds because curAlphaFlash is only ever assigned alphaMinFlash or 1.
		if(isStartFlash) {
			if(++pauseFlash == 3) {
				pauseFlash = 0;
				if(curAlphaFlash==alphaMinFlash) {
					curAlphaFlash=1;
				} else {
					curAlphaFlash=alphaMinFlash;
				}
				Color myCol = render.material.color;
				myCol.a=curAlphaFlash;
				render.material.color=myCol;
				picObvodka.GetComponent<SpriteRenderer>().material.color=myCol;
				if(++countFlash==8) {
					stopFlash();
				}
			}
		}
	}
	private void hideObvodka() {
		picObvodka.SetActive(false);
		// Sorting order 1 puts the icon back below any outlined icon.
		render.sortingOrder=1;
		stopFlash();
	}

	public virtual void setTimer0() {
		timeWork = 0;
	}

	/// <summary>
	/// Selection and clicks are ignored while any registered icon is still moving.
	/// </summary>
	private static bool GetIsAnyIconMove() {
		bool res=false;
		foreach(ClassBaseIconDisaster icon in ArrIconDisasterObjClass) {
			if(icon.isMove) {
				res=true;break;
			}
		}
		return res;
	}
	
	/// <summary>
	/// Collects the English names of the started icons, in registration order.
	/// </summary>
	public static ArrayList GetNameStartedDisasters() {
		ArrayList arr=new ArrayList();
		foreach(ClassBaseIconDisaster icon in ArrIconDisasterObjClass) {
			if(icon.isStarted) {
				arr.Add(icon.nameDisasterEnglish);
			}
		}
		return arr;
	}

	//select disaster icon - выбрали катастрофу
	public virtual void setActivate() {
		// A started icon cannot be selected again, and no icon can be selected while any icon is
		// moving.
		if(!isStarted && !GetIsAnyIconMove()) {

			isActivate=true;
			transform.localScale=new Vector3(startScale*1.1f, startScale*1.1f, startScale*1.1f);
			showObvodkaYellow();
			ActivatedIcon=gameObject;
			lastPos = transform.position;
			if(isWithTimer) {
				// The texts are preset to 10 because the countdown display is scaled to a 0–10
				// range.
				textTimerW.text="10";
				textTimerW.enabled=true;
				textTimerB.text="10";
				textTimerB.enabled=true;
			}

			ClassIconController.IconController.iconSelected(gameObject);
			NotificationCenter.getI.postNotification(DISASTER_SELECTED, gameObject);
			if(soundSelect!=null && soundSelectPlay!=null) soundSelectPlay.play(volumeSelect, false, isLoopSoundSelect);
			if(soundButtonPlay!=null) soundButtonPlay.play(volumeButton, false, false);
			ClassNameDisasterSlider.Instance.show(nameDisaster);
		}
	}

	public override void startMoveTo (Vector3 target, float timeMove, Vector3 startSpeed)
	{
		base.startMoveTo (target, timeMove, startSpeed);
	}

	public override void moveHasStoped ()
	{
		base.moveHasStoped ();
	}

	//start drop disaster from icon
	public virtual void setStartDisaster(bool isStartTimer=false, int timeWork=10) {
		// The timeWork parameter shadows the field, hence the this. assignments. The timer runs
		// only when isStartTimer is passed, with startTimer keeping the full duration for scaling.
		isStarted=true;
		if(isStartTimer) {
			this.isStartTimer=true;
			this.timeWork=timeWork;
			this.startTimer=timeWork;
			textTimerW.text="10";
			textTimerW.enabled=true;
			textTimerB.text="10";
			textTimerB.enabled=true;
		}

		if(soundActionPlay!=null) soundActionPlay.play(volumeAction, false, isLoopSoundAction);
		
		// The shared start sound plays at a fixed volume of 0.3 on every start, independent of the
		// per-icon volume fields.
		ClassSound.InitByAudioClipAndPlay(soundStandartStart, 0.3f, true, false);

		StartedIcon=gameObject;
		showObvodkaRed();

		NotificationCenter.getI.postNotification(DISASTER_START, gameObject);
		// Other worked disasters are deactivated only after this icon is marked started and
		// recorded as StartedIcon.
		ClassIconController.IconController.deactivateAllWorkedDisasters(gameObject);
	}


	public virtual void setDeactivateByStartedOtherDisaster(ClassBaseIconDisaster classObjectStartedDisaster) {
		// Deactivation is deferred by one fixed update through waitABit.
		StartCoroutine(waitABit());
	}
	//другой объект запустил катаклизм и нам надо деактивироваться, чтобы не было яркого окантовки
	private IEnumerator waitABit() {
		yield return new WaitForFixedUpdate();
		setDeactivate();
	}
	//отменяем выделение катастрофы поклику мыши
	private void setUnselectByMouse() {
		if(soundButtonPlay!=null) soundButtonPlay.play(volumeButton, false, false);
		setDeactivate();
		// Only unselecting tells the controller and posts DISASTER_UNSELECTED. Stopping a started
		// icon by mouse only deactivates it.
		ClassIconController.IconController.iconUnselected(gameObject);
		NotificationCenter.getI.postNotification(DISASTER_UNSELECTED, gameObject);
	}
	private void setStopByMouse() {
		if(soundButtonPlay!=null) soundButtonPlay.play(volumeButton, false, false);
		setDeactivate();
	}
	public virtual void setDeactivate() {
		// The guard makes repeated calls harmless, since the work is done only while the icon is
		// activated.
		if(isActivate) {
			isActivate=false;
			ActivatedIcon=null;
			hideObvodka();
			// The title slider is hidden only while it still shows this icon's name, so a title
			// shown later by another icon is left alone.
			if(nameDisaster==ClassNameDisasterSlider.Instance.textDisaster.text) ClassNameDisasterSlider.Instance.hide();

			transform.localScale=new Vector3(startScale ,startScale ,startScale);

			if(isWithTimer) {
				textTimerW.enabled=false;
				textTimerB.enabled=false;
			}

			// A started icon is also stopped, which dims and closes it, and a timed icon plays the
			// timer-over sound.
			if(isStarted) {
				stop();
				if(isWithTimer) {
					soundTimerOverPlay.play(volumeTimerOver, false, false);
				}
			}
			stopSounds();
		}
	}

	private void stopSounds() {
		if(soundActionPlay!=null) soundActionPlay.setStop();
		if(soundTimerOverPlay!=null) soundTimerOverPlay.setStop();
		if(soundTimerPlay!=null) soundTimerPlay.setStop();
		if(soundButtonPlay!=null) soundButtonPlay.setStop();
	}
	//disaster must be over and change its icon
	public virtual void setDisasterOver() {
		// Clears isStarted but leaves isOpen unchanged, so an icon closed by stop stays closed.
		if(nameDisaster==ClassNameDisasterSlider.Instance.textDisaster.text) ClassNameDisasterSlider.Instance.hide();
		hideObvodka();
		ClassIconController.IconController.iconOver(gameObject);
		NotificationCenter.getI.postNotification(DISASTER_OVER, gameObject);
		isStarted=false;

		stopSounds();
	}
	//остановка действия без вызова iconOver
	public virtual void stop() {
		// Timer texts are hidden only if a countdown was running. setClose then sets isOpen to
		// false, so later clicks no longer select the icon.
		if(isStartTimer) {
			isStartTimer=false;
			textTimerW.enabled=false;
			textTimerB.enabled=false;
		}
		hideObvodka();
		setClose();
	}
	
	public virtual void FixedUpdate() {
		if(isStartTimer) {
			// While paused, the countdown holds without counting fixed steps.
			if(isPause) return;
			// The counter must pass 17, so one tick happens every 18 fixed steps.
			if(++stepTimer>17) {
				timeWork --;
				//calculate display timer value
				int res=Mathf.RoundToInt( (float)(10*timeWork)/startTimer);
				textTimerW.text = res.ToString();
				textTimerB.text = res.ToString();

				// The warning sound plays only when the shown value is below 4 and has changed.
				// With long timers several ticks share one value, so the sound still plays once
				// per value.
				if(res<4 && res!=oldValueTimer) {
					soundTimerPlay.play(volumeTimer, false, false);
				}
				stepTimer=0;
				oldValueTimer=res;
				if(timeWork<=0) timerOver();
			}
		}
	}

	//opened disaster was over, go to inactive icon
	public virtual void timerOver() {
		// Deactivating first stops the icon and plays the timer-over sound; setDisasterOver then
		// posts DISASTER_OVER.
		setDeactivate();
		setDisasterOver();
	}

	//mouse was pressed
	private void mouseDown(object sender) {
		// These handlers only measure the distance and mark the icon as a candidate, and
		// TestMouseNeast picks the icon that acts. Moving icons take no part.
		if(isMove) return;
		distMouse=getDistMouse();
		// 0.9 world units is the hit radius. On mouse down the flag is only set, never cleared.
		if(distMouse<0.9f) {
			isMouseEvent=true;
		}
	}

	private void mouseUp(object sender) {
		if(isMove) return;
		distMouse=getDistMouse();
		if(distMouse<0.9f) {
			isMouseEvent=true;
		} else {
			// On mouse up an icon outside the radius drops its candidate flag.
			isMouseEvent=false;
		}
	}
	
	private void setMouseDownReal() {
		if(GetIsAnyIconMove()) return;
		isMousePress=true;
		
		// A closed icon ignores clicks but still posts MOUSE_DOWN_HAPPENED.
		if(isOpen) {
			// A click toggles the state: an inactive icon is selected, an active but unstarted one
			// is unselected, and an active started one is stopped.
			if(!isActivate) {
				setActivate();
			} else {
				if(!isStarted) {
					setUnselectByMouse();
				} else {
					setStopByMouse();
				}
			}
			IsMouseEventHappened=true;
		}
		//posting event that mouse down event was because - from ClassSound will be called sound mouse event
		NotificationCenter.getI.postNotification(MOUSE_DOWN_HAPPENED, gameObject);
	}
	
	private void setMouseUpReal() {
		if(GetIsAnyIconMove()) return;
		if(isMousePress) {
			isMousePress=false;
		}
	}
	//call if mousedown/mouseup was happened
	public static void TestMouseNeast(bool isWasDown) {
		//find op near objecct
		float dMin=float.MaxValue;
		// The nearest flagged icon wins, and every flag is cleared during the scan so one click
		// acts on a single icon. For example, with flagged icons at 0.5 and 0.3 units, the one at
		// 0.3 gets the click.
		ClassBaseIconDisaster objMin=null;
		foreach(ClassBaseIconDisaster icon in ArrIconDisasterObjClass) {
			if(icon.isMouseEvent) {
				float dist=icon.distMouse;
				if(dist<dMin) {
					dMin=dist;
					objMin=icon;
				}
				icon.isMouseEvent=false;
			}
		}
		if(objMin!=null) {
			if(isWasDown) {
				objMin.setMouseDownReal();
			} else {
				objMin.setMouseUpReal();
			}
		}
		// After mouse up, the event and press flags are cleared on every registered icon.
		if(!isWasDown) {
			//clear marks
			foreach(ClassBaseIconDisaster icon in ArrIconDisasterObjClass) {
				icon.isMouseEvent=false;
				icon.isMousePress=false;
			}
		}
	}

	private float getDistMouse() {
		// The mouse z is zeroed because ScreenToWorldPoint keeps the camera's depth; the distance
		// still includes the icon's own z.
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePos.z=0;
		return Vector3.Distance(transform.position, mousePos);
	}

	//критично сбросить, т.к. в другом сцене теперь начнут работать старые классы без объектов, а номера объектов собращаются от 1
	public static void ClearStatic() {
		// Restoring 2 stops sorting orders from growing across scenes.
		LayerOrder=2;
		IsMouseEventHappened=false;
	}

	public void setClose() {
		SpriteRenderer sr=GetComponent<SpriteRenderer>();
		Color aCol=sr.color;
		// Half transparency marks the icon as closed.
		aCol.a=0.5f;
		sr.color=aCol;
		isOpen=false;
	}

	public override void destroy ()
	{
		// Each sound object is destroyed if present, and its reference is nulled either way.
		if(soundSelectPlay!=null) GameObject.Destroy(soundSelectPlay.gameObject); soundSelectPlay=null;
		if(soundActionPlay!=null) GameObject.Destroy(soundActionPlay.gameObject); soundActionPlay=null;
		if(soundTimerOverPlay!=null) GameObject.Destroy(soundTimerOverPlay.gameObject); soundTimerOverPlay=null;
		if(soundTimerPlay!=null) GameObject.Destroy(soundTimerPlay.gameObject); soundTimerPlay=null;
		if(soundButtonPlay!=null) GameObject.Destroy(soundButtonPlay.gameObject); soundButtonPlay=null;
		//remove listeners
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDown);	
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, mouseUp);	
		ArrIconDisasterObjClass.Remove(this);
		base.destroy ();
	}
}
