/*
 * Marks an epidemic zone that follows its parent egg's skeleton each frame and fades out once that
 * parent is gone. Any Egg overlapping the zone's trigger is told so through setInEpidemArea.
 */
using UnityEngine;

public class ClassEpidemArea : ClassBaseGameObject {

	public EggEpidem eggParentObjectClass;

	int timeActionEpidemia = 0;

	bool isStartHide = false;

	public override void Update() {
		base.Update();

		// After the fade starts the zone stops tracking, so it never moves while disappearing.
		if(isStartHide == true)
			return;

		if(eggParentObjectClass != null ) {
			// Copies only x and y from the skeleton and pins z at 6.
			Vector3 vPos = new Vector3(eggParentObjectClass.tSkelet.transform.position.x, eggParentObjectClass.tSkelet.transform.position.y, 6);
			transform.position = vPos;
		}else {
			startHide();
		}
		
	}

	public void startHide() {
		isStartHide = true;
		startAlphaTo0(true, 0.05f);
	}


	void OnTriggerStay2D(Collider2D other) {
		GameObject gameObjectOther = other.gameObject;
		
		if(gameObjectOther.GetComponent<Egg>() != null) {
			gameObjectOther.GetComponent<Egg>().setInEpidemArea(other);
		}
	}
}
