/*
 * Sets kBreakStone on each Egg entering this trigger to this area's kBreakFromStone.
 */
using UnityEngine;

public class ClassAreaKBreakFromStone : ClassBaseGameObject {
	public float kBreakFromStone;
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.GetComponent<Egg> () != null) {
			other.gameObject.GetComponent<Egg>().kBreakStone = kBreakFromStone;
		}
	}
}
