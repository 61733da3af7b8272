/*
 * Makes objectToStatic's Rigidbody2D static when objectToStatic enters this trigger, then clears
 * isLive. Colliders without a Rigidbody2D are skipped before any check.
 */
using UnityEngine;

public class ClassAreaBodyToStatic : ClassBaseGameObject {
	public GameObject objectToStatic;
	bool isForAll = false;
	void OnTriggerEnter2D(Collider2D other){
		Rigidbody2D rg = other.gameObject.GetComponent<Rigidbody2D>();
		if (rg == null)
			return;
		if (isForAll) {
			rg.bodyType = RigidbodyType2D.Static;
			isLive = false;
		}
		else if (other.gameObject == objectToStatic) {
			rg.bodyType = RigidbodyType2D.Static;
			isLive = false;
		}
	}
}
