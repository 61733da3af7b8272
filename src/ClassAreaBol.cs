/*
 * Calls playAnimBol on any Egg entering this trigger, on every entry.
 */
using UnityEngine;

public class ClassAreaBol : ClassBaseGameObject {
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.GetComponent<Egg> () != null) {
			other.gameObject.GetComponent<Egg>().playAnimBol();			
		}
	}
}
