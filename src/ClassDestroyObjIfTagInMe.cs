/*
 * When a collider tagged tagInArea enters this trigger, objectDestroy breaks into fragments if it
 * can, and its collider is removed.
 */
using UnityEngine;

public class ClassDestroyObjIfTagInMe : ClassBaseGameObject {
	public string tagInArea = string.Empty;
	public GameObject objectDestroy;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == tagInArea && objectDestroy != null) {
			
			// раcсыпается на осколки
			if (objectDestroy.GetComponent<ClassDestroyObjects> () != null) {
				objectDestroy.GetComponent<ClassDestroyObjects> ().createOskoloks ();
				// Marks this object as no longer live, not objectDestroy, and only when fragments
				// were created.
				isLive = false;
			}
			Collider2D cd = objectDestroy.GetComponent<Collider2D> ();
			if (cd != null) {
				Destroy (cd);
			}

		}

	}
} // end class
