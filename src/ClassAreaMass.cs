/*
 * Scales this object's collider density by k_ToDetsity while a collider tagged tagObjectTrigger
 * overlaps it. It restores the saved density once no overlap is reported.
 */
using UnityEngine;

public class ClassAreaMass : MonoBehaviour {
	public string tagObjectTrigger;
	public float k_ToDetsity = 1f;

	bool isInTrigger = false;
	bool isChangeMass = false;
	float oldDensity;
	bool isReturnMass = true;

	void FixedUpdate(){
		if (isInTrigger) {
			if (!isChangeMass) {
				oldDensity = GetComponent<Collider2D> ().density;
				GetComponent<Collider2D> ().density *= k_ToDetsity;
				isChangeMass = true;
				isReturnMass = false;
				print ("изменяем массу");
			}
		} else {
			if (!isReturnMass) {
				GetComponent<Collider2D> ().density = oldDensity;		
				isReturnMass = true;
				isChangeMass = false;
				print ("возвращаем массу");
			}
		}
		// OnTriggerStay2D sets isInTrigger again on each step while the overlap lasts, so the
		// restore runs at the first FixedUpdate after it stops.
		isInTrigger = false;
	}

	void OnTriggerStay2D(Collider2D other){
		if (other.gameObject.tag == tagObjectTrigger) {
			isInTrigger = true;
		}
	}
		
}
