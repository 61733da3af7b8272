/*
 * Runs the earthquake disaster icon. Activation waits for one ClassGround mouse press, tells that
 * ground to createSeisma and starts the disaster, then waits for SEISMA_OVER to deactivate the
 * icon.
 */
using UnityEngine;

public class ClassSeismaDisaster : ClassBaseIconDisaster {
	GameObject groundSeisma;
	
	public ClassSeismaDisaster() {}
	
	public override void Start() {
		base.Start();
		
		nameDisaster = "EARTHQUAKE";
		nameDisasterEnglish = nameDisaster;
		
		if(ClassFlags.IsXiaomi) {
			nameDisaster = "地震";
		}
	}
	
	public override void setActivate() {
		base.setActivate();
		
		NotificationCenter.getI.addCallback(ClassGround.MOUSE_DOWN, startSeisma);
	}

	private void startSeisma(object sender) {
		// Unsubscribes first so only the first press triggers; the pressed ground is kept so it
		// can be cancelled later.
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_DOWN, startSeisma);
		groundSeisma = (GameObject)sender;
		groundSeisma.GetComponent<ClassGroundSeisma>().createSeisma();
		setStartDisaster(false, 10);
		
		NotificationCenter.getI.addCallback(ClassGroundSeisma.SEISMA_OVER, overSeisma);
	}
	
	private void overSeisma(object sender) {
		NotificationCenter.getI.removeCallback(ClassGroundSeisma.SEISMA_OVER, overSeisma);
		if(isStarted) {
			setDeactivate();
		}
	}
	
	public override void stop() {
		base.stop();
		
		// Stopping drops the listeners and ends the disaster immediately.
		removeListeners();
		setDisasterOver();
	}

	public override void setDeactivateByStartedOtherDisaster(ClassBaseIconDisaster classObjectStartedDisaster) {
		// Only a starting ClassLandDisaster deactivates the earthquake.
		if(classObjectStartedDisaster is ClassLandDisaster) {
			base.setDeactivateByStartedOtherDisaster(classObjectStartedDisaster);
		}
	}
	
	public override void setDeactivate() {
		// Cancellation happens only after a start, since groundSeisma is set only in startSeisma,
		// and it is done before the base call.
		if(isStarted) {
			NotificationCenter.getI.removeCallback(ClassGroundSeisma.SEISMA_OVER, overSeisma);
			groundSeisma.GetComponent<ClassGroundSeisma>().cancelSeismaDisaster();
		}
		base.setDeactivate();
		
		removeListeners();
	}
	
	private void removeListeners() {
		NotificationCenter.getI.removeCallback(ClassGroundSeisma.SEISMA_OVER, overSeisma);
		NotificationCenter.getI.removeCallback(ClassGround.MOUSE_DOWN, startSeisma);
	}
	
	public override void destroy() {
		removeListeners();
		
		base.destroy();
	}
}
