/*
 * Starts the timer of any ClassDymanit entering this trigger, then clears isLive.
 */
using UnityEngine;

public class ClassAreaDynamitStartTimer : ClassBaseGameObject {
	
	void OnTriggerEnter2D(Collider2D other){
		ClassDymanit dynamit = other.gameObject.GetComponent<ClassDymanit>();
		if (dynamit != null) {
			dynamit.startTimer ();
			isLive = false;
		}
	}
}
