/*
 * Runs the landslide disaster icon. Activation spawns one nozh marker, hides it and subscribes to
 * five ClassGround mouse events. Entering, pressing or hovering over ground makes it curGround,
 * fits the marker to it and keeps the marker inside that ground as the mouse moves. Releasing
 * while the marker is visible calls createRazlom and starts the disaster. CREATE_RAZLOM then
 * deactivates the icon, which destroys the marker. Every mouse handler returns early once the
 * disaster has started.
 */
using UnityEngine;

public class ClassLandDisaster : ClassBaseIconDisaster {
	public GameObject nozh;	
	/// <summary>
	/// Static, so the marker and nozhHalfWidth are shared by all instances, and the latest
	/// activation overwrites them.
	/// </summary>
	public static GameObject cloneNozh;
	public static float nozhHalfWidth;
	bool isNozhVisible;
	public GameObject curGround;
	
	public static string NOZH_SHOW = "NOZH_SHOW";
	
	public ClassLandDisaster() {}
	
	public override void Start() {
		base.Start();
		
		nameDisaster = ClassBaseIconDisaster.NAME_DISASTER_LANDSLIDE;
		nameDisasterEnglish = nameDisaster;
		
		if(ClassFlags.IsXiaomi) {
			nameDisaster = "滑坡";
		}
	}
	
	public override void setActivate() {
		base.setActivate();
		
		cloneNozh = Instantiate(nozh, transform.position, transform.rotation);
		hideNozh();

		NotificationCenter.getI.addCallback(ClassGround.MOUSE_DOWN, downGround);
		NotificationCenter.getI.addCallback(ClassGround.MOUSE_ENTER, enterGround);
		NotificationCenter.getI.addCallback(ClassGround.MOUSE_EXIT, exitGround);
		NotificationCenter.getI.addCallback(ClassGround.MOUSE_OVER, overGround);
		NotificationCenter.getI.addCallback(ClassGround.MOUSE_UP, upGround);
	}
	
	public override void setStartDisaster(bool isStartTimer = false, int timeWork = 10) {
		// Guarding on isStarted keeps a second call from granting the achievement again or
		// restarting the base timer.
		if(isStarted) {
			return;
		}
		
		base.setStartDisaster(isStartTimer, timeWork);
		
		ClassAchievements.MakeAchiByName(ClassAchievements.USE_LANDSLIDE);
	}

	public override void setDeactivate() {
		base.setDeactivate();
		
		DestroyObject(cloneNozh);
		cloneNozh = null;
		removeListeners();
		
		// cancelRazlom runs only after a start, which relies on curGround still being the ground
		// chosen in upGround.
		if(isStarted) {
			curGround.GetComponent<ClassGroundRazlom>().cancelRazlom();
		}
	}
	
	public override void stop() {
		base.stop();
		// stop also ends the disaster outright.
		setDisasterOver();
	}

	private void downGround(object sender) {
		if(isStarted) {
			return;
		}
		
		changeGround(sender);
		showNozh();
	}

	private void enterGround(object sender) {
		if(isStarted) {
			return;
		}
		
		changeGround(sender);
		showNozh();
	}
	
	private void exitGround(object sender) {
		if(isStarted) {
			return;
		}
		
		// Clearing curGround makes the next enter or press refit the marker, even on the same
		// ground.
		curGround = null;
		hideNozh();
	}
	
	private void overGround(object sender) {
		if(isStarted) {
			return;
		}
		
		changeGround(sender);
		moveNozh();
	}
	
	private void upGround(object sender) {
		if(isStarted) {
			return;
		}
		
		// A release without a visible marker, for example after leaving the ground, does nothing.
		// Listeners are removed before the start so later ground events are ignored, and
		// CREATE_RAZLOM is subscribed only afterwards.
		if(isNozhVisible) {
			print("ClassLandDisaster upGround");
			curGround.GetComponent<ClassGroundRazlom>().createRazlom();
			removeListeners();
			
			setStartDisaster(false, 10);
			NotificationCenter.getI.addCallback(ClassGroundRazlom.CREATE_RAZLOM, razlomHasCreated);
		}
	}
	
	private void razlomHasCreated(object sender) {
		NotificationCenter.getI.removeCallback(ClassGroundRazlom.CREATE_RAZLOM, razlomHasCreated);
		setDeactivate();
	}
	
	/// <summary>
	/// Refits the marker only when the ground changes. Scale is reset to 1 first so the extents
	/// ratio fits the marker to the ground's height, while the x ratio is capped at 1 so the marker
	/// never gets wider. Example: ground extents 2 by 0.5 and marker extents 1 by 0.25 give an x
	/// ratio of 2, capped to 1, and a y ratio of 2. The renderer stays off until showNozh.
	/// </summary>
	public virtual void changeGround(object g) {
		if(isStarted) {
			return;
		}
		
		if(curGround != (GameObject)g) {
			curGround = (GameObject)g;
			
			cloneNozh.transform.localScale = new Vector3(1,1,0);
			
			float sizeY = curGround.GetComponent<ClassGroundRazlom>().spriteRender.bounds.extents.y;
			float sizeX = curGround.GetComponent<ClassGroundRazlom>().spriteRender.bounds.extents.x;
			
			float nozhSizeY = cloneNozh.GetComponent<Renderer>().bounds.extents.y;
			float nozhSizeX = cloneNozh.GetComponent<Renderer>().bounds.extents.x;
			
			float newNozhSizeY = sizeY/nozhSizeY;
			float newNozhSizeX = sizeX/nozhSizeX;
			if(newNozhSizeX > 1) {
				newNozhSizeX = 1;
			}
			
			cloneNozh.transform.localScale = new Vector3(newNozhSizeX, newNozhSizeY, 0);
			
			cloneNozh.GetComponent<Renderer>().enabled = false;
			
			// Read after scaling, so the clamp in moveNozh uses the fitted width.
			nozhHalfWidth = cloneNozh.GetComponent<Renderer>().bounds.extents.x;
		}
	}
	
	/// <summary>
	/// Follows the mouse in x at the ground's y, clamped so the marker stays on the ground. With
	/// the ground centred at 0, groundHalfWidth 3 and nozhHalfWidth 1, x is kept between -2 and 2.
	/// </summary>
	public void moveNozh() {
		if(isStarted) {
			return;
		}
		if(isNozhVisible && curGround != null) {
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 pos = new Vector3(mousePos.x, curGround.transform.position.y, 0);
			
			float left = curGround.transform.position.x - curGround.GetComponent<ClassGroundRazlom>().groundHalfWidth + nozhHalfWidth;
			float right = curGround.transform.position.x + curGround.GetComponent<ClassGroundRazlom>().groundHalfWidth - nozhHalfWidth;
			
			if(pos.x < left) {
				pos.x = left;
			}
			
			if(pos.x > right) {
				pos.x = right;
			}
			
			cloneNozh.transform.position = pos;
		}
	}
	
	public void showNozh() {
		if(isStarted) {
			return;
		}
		isNozhVisible = true;
		cloneNozh.GetComponent<Renderer>().enabled = true;
		cloneNozh.SetActive(true);
	}

	/// <summary>
	/// Unlike showNozh, this has no isStarted guard, so it works in any state.
	/// </summary>
	public void hideNozh() {
		isNozhVisible = false;
		cloneNozh.GetComponent<Renderer>().enabled = false;
		cloneNozh.SetActive(false);
	}
	
	private void removeListeners() {
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_DOWN, downGround);
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_ENTER, enterGround);
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_EXIT, exitGround);
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_OVER, overGround);
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_UP, upGround);
		
		NotificationCenter.getI.removeCallback(ClassGroundRazlom.CREATE_RAZLOM, razlomHasCreated);
	}
	
	public override void destroy() {
		if(cloneNozh != null) {
			DestroyObject(cloneNozh);
		}
		
		removeListeners();
		
		base.destroy();
	}
}
