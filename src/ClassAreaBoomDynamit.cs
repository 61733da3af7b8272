/*
 * Starts the dynamite's timer once objectInArea enters the trigger. A missing reference clears
 * isLive instead.
 */
using UnityEngine;

public class ClassAreaBoomDynamit : ClassBaseGameObject {
	public GameObject objectInArea;
	public ClassDymanit dynamit;

	void OnTriggerEnter2D(Collider2D other){
		if (dynamit == null || objectInArea == null) {
			isLive = false;
			return;
		}
		if (other.gameObject == objectInArea) {
			dynamit.startTimer();
			isLive = false;
		}
	}
}
