/*
 * Runs the epidemic disaster icon. Activation sets the static IsActivateEpidem flag and listens
 * for egg press, egg release and EGG_EPIDEM_SELECTED notifications. Presses and releases are
 * forwarded to the egg's own epidemic methods. Once an epidemic egg is selected, the disaster
 * starts, clears the flag, drops its listeners and reports itself over at once.
 */
using UnityEngine;

public class ClassIconEpidemDisaster : ClassBaseIconDisaster {
	/// <summary>
	/// Static flag, true while the icon is activated and waiting; cleared on start or deactivation.
	/// </summary>
	public static bool IsActivateEpidem = false;
	
	public ClassIconEpidemDisaster() {}
	
	public override void Start() {
		base.Start();
		
		nameDisaster = "EPIDEMIC";
		nameDisasterEnglish = nameDisaster;

		if(ClassFlags.IsXiaomi) {
			nameDisaster = "疫情";
		}
	}

	public override void setActivate() {
		base.setActivate();
		
		IsActivateEpidem = true;
		NotificationCenter.getI.addCallback(EggEpidem.EGG_EPIDEM_SELECTED, eggEpidemSelected);
		NotificationCenter.getI.addCallback(Egg.EGG_MOUSE_DOWN, eggMouseDown);
		NotificationCenter.getI.addCallback(Egg.EGG_MOUSE_UP, eggMouseUp);
	}
	
	private void eggMouseDown(object sender) {
		Egg egg = (sender as GameObject).GetComponent<Egg>();
		// Falls back to ClassEggGood when GetComponent<Egg> finds nothing, and does nothing if
		// neither is found.
		if(egg == null) {
			egg = (sender as GameObject).GetComponent<ClassEggGood>();
		}
		if(egg != null) {
			egg.prepareEpidemDisaster();
		}
	}
	
	private void eggMouseUp(object sender) {
		Egg egg = (sender as GameObject).GetComponent<Egg>();
		if(egg == null) {
			egg = (sender as GameObject).GetComponent<ClassEggGood>();
		}
		if(egg != null) {
			egg.createAreaEpidemFromMouse();
		}
	}

	/// <summary>
	/// Start, unsubscribe and finish all happen in one call, so the epidemic has no timed phase
	/// here.
	/// </summary>
	private void eggEpidemSelected(object sender) {
		setStartDisaster(false, 10);
		removeListeners();
		setDisasterOver();
	}

	public override void setStartDisaster(bool isStartTimer = false, int timeWork = 10) {
		base.setStartDisaster(isStartTimer, timeWork);
		IsActivateEpidem = false;
		
		ClassAchievements.MakeAchiByName(ClassAchievements.USE_EPIDEMIC);
	}

	private void removeListeners() {
		NotificationCenter.getI.removeCallback(EggEpidem.EGG_EPIDEM_SELECTED, eggEpidemSelected);
		NotificationCenter.getI.removeCallback(Egg.EGG_MOUSE_DOWN, eggMouseDown);
		NotificationCenter.getI.removeCallback(Egg.EGG_MOUSE_UP, eggMouseUp);
	}

	/// <summary>
	/// Empty override: no other disaster starting ever deactivates the epidemic.
	/// </summary>
	public override void setDeactivateByStartedOtherDisaster(ClassBaseIconDisaster classObjectStartedDisaster) {
	}
	
	public override void setDeactivate() {
		base.setDeactivate();
		IsActivateEpidem = false;
		
		removeListeners();
	}
	
	public override void destroy() {
		removeListeners();
		base.destroy();
	}
}
