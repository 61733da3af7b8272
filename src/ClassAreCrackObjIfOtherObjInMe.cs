/*
 * When objectInArea enters this trigger, it calls setCrackFromCollision(null, 0) on
 * objectDestroy's ClassDestroyObjects, if that component exists, and then clears isLive. A missing
 * reference clears isLive on any entry.
 */
using UnityEngine;

public class ClassAreCrackObjIfOtherObjInMe : ClassBaseGameObject {
	public GameObject objectInArea;
	public GameObject objectDestroy;
	void OnTriggerEnter2D(Collider2D other){
		if (objectDestroy == null)
		{
			isLive = false;
			return;
		}
		if (objectInArea == null)
		{
			isLive = false;
			return;
		}
		if (other.gameObject == objectInArea) {
			if (objectDestroy.GetComponent<ClassDestroyObjects> () != null) {
				objectDestroy.GetComponent<ClassDestroyObjects> ().setCrackFromCollision (null, 0);
			}
			isLive = false;
		}
	}
}
