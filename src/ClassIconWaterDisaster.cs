/*
 * Runs the flood disaster icon. Activation places a waterLine object just below the origin, waits
 * for a mouse release and then for a following press. One fixed update after that press, if the
 * icon is still active and not flooding, the line is replaced by a water object and the disaster
 * starts. WATER_MAX deactivates the icon. WATER_OVER tells every egg to stopActionWater and then
 * ends the disaster. isStartWater stops the water from being started twice.
 */
using UnityEngine;

public class ClassIconWaterDisaster : ClassBaseIconDisaster {
	public GameObject waterLine;
	public GameObject water;

	private GameObject cloneWaterLine;
	private GameObject cloneWater;

	private bool isStartWater;
	private int pauseClick;
	
	public ClassIconWaterDisaster() {}
	
	public override void Start() {
		base.Start();
		
		isLoopSoundAction = true;
		nameDisaster = ClassBaseIconDisaster.NAME_DISASTER_FLOOD;
		nameDisasterEnglish = nameDisaster;
		
		if(ClassFlags.IsXiaomi) {
			nameDisaster = "洪水";
		}
	}
	
	public override void setActivate() {
		base.setActivate();
		
		Vector3 waterLinePos = new Vector3(0, -0.1f, 0);
		cloneWaterLine = Instantiate(waterLine, waterLinePos, Quaternion.identity);
		
		// Listening for EVENT_MOUSE_UP first and only then for EVENT_MOUSE_DOWN means a press
		// counts only after a release has been seen.
		NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
	}

	public void startListenerMouseDownToStartDisaster(object sender) {
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
		NotificationCenter.getI.addCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
	}

	private void mouseDownToStart(object sender) {
		// Presses during a pause are ignored, but the listener stays registered.
		if(isPause) {			
			return;
		}
		if(isActivate && !isStartWater) {
			StartCoroutine(waitTestIsClickOnIcon());
		}
	}

	public override void setStartDisaster(bool isStartTimer = false, int timeWork = 10) {
		base.setStartDisaster(isStartTimer, timeWork);
		
		ClassAchievements.MakeAchiByName(ClassAchievements.USE_FLOOD);
	}

	/// <summary>
	/// Waits one fixed update and rechecks isActivate and isStartWater, so a deactivation or start
	/// in between cancels this press.
	/// </summary>
	private System.Collections.IEnumerator waitTestIsClickOnIcon() {
		yield return new WaitForFixedUpdate();
		
		if(isActivate && !isStartWater) {
			startWater();
		}
	}
	
	private void startWater() {
		setStartDisaster(false, 10);
		
		DestroyObject(cloneWaterLine);
		cloneWaterLine = null;
		
		cloneWater = Instantiate(water, new Vector3(0, 0, 0), Quaternion.identity);
		isStartWater = true;
		
		// Removing the mouse listeners here stops later presses from spawning more water.
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
		
		NotificationCenter.getI.addCallback(ClassWaterDisaster.WATER_OVER, waterHasOver);
		NotificationCenter.getI.addCallback(ClassWaterDisaster.WATER_MAX, waterHasMax);
	}

	private void waterHasMax(object sender) {
		NotificationCenter.getI.removeCallback(ClassWaterDisaster.WATER_MAX, waterHasMax);
		setDeactivate();
	}

	private void waterHasOver(object sender) {
		NotificationCenter.getI.removeCallback(ClassWaterDisaster.WATER_OVER, waterHasOver);
		
		isStartWater = false;
		GameObject[] arrEggs = GameObject.FindGameObjectsWithTag("egg");
		foreach (GameObject item in arrEggs) {
			// SendMessage here expects each egg-tagged object to have a stopActionWater receiver;
			// Unity logs an error for any object without one.
			item.SendMessage("stopActionWater");
		}
		setDisasterOver();
	}
	
	public override void setDisasterOver() {
		base.setDisasterOver();
	}
	
	/// <summary>
	/// Empty override: no other disaster starting ever deactivates the flood.
	/// </summary>
	public override void setDeactivateByStartedOtherDisaster(ClassBaseIconDisaster classObjectStartedDisaster) {
	}
	
	public override void setDeactivate() {
		base.setDeactivate();
		
		// WATER_OVER stays subscribed, so a flood that reached its maximum still ends through
		// waterHasOver.
		NotificationCenter.getI.removeCallback(ClassWaterDisaster.WATER_MAX, waterHasMax);
		
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
		pauseClick = 0;
		if(cloneWaterLine != null) {
			DestroyObject(cloneWaterLine);
		}
	}
	
	public override void stop() {
		base.stop();
		// Expects cloneWater to have been created by startWater; the water is asked to recede
		// through setCoursDown.
		cloneWater.GetComponent<ClassWaterDisaster>().setCoursDown();
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
	}
	
	private void removeListeners() {
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
		NotificationCenter.getI.removeCallback(ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
		
		NotificationCenter.getI.removeCallback(ClassWaterDisaster.WATER_OVER, waterHasOver);
		
		NotificationCenter.getI.removeCallback(ClassWaterDisaster.WATER_MAX, waterHasMax);
	}
	
	public override void destroy() {
		removeListeners();
		// Unity's bool conversion treats destroyed objects as false as well as null.
		if(cloneWater) {
			DestroyObject(cloneWater);
		}
		if(cloneWaterLine) {
			DestroyObject(cloneWaterLine);
		}

		base.destroy();
	}
}
