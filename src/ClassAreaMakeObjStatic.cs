/*
 * While objToStatic overlaps this trigger, its Rigidbody2D is made static and isLive is cleared.
 */
using UnityEngine;

public class ClassAreaMakeObjStatic : ClassBaseGameObject {

	public GameObject objToStatic;
		
	void OnTriggerStay2D(Collider2D other){
		if (other.gameObject == objToStatic) {
			Rigidbody2D rg = objToStatic.GetComponent<Rigidbody2D> ();
			if (rg != null) {		
				rg.bodyType = RigidbodyType2D.Static;
			}
			isLive = false;
		}
	}
}
