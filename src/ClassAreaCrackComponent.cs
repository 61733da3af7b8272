/*
 * Cracks objects entering this trigger and multiplies their impactToDestroy by kToDestroy. It has
 * no one-shot flag, so it acts on every entry.
 */
using UnityEngine;

public class ClassAreaCrackComponent : MonoBehaviour {
	public GameObject objectCrack1;
    public GameObject objectCrack2;
    public GameObject objectCrack3;
    public float kToDestroy = 1f;
	void OnTriggerEnter2D(Collider2D other){
		// A null objectCrack1 lets every entering object through; otherwise only the three listed
		// objects count.
		if (objectCrack1 == null ||other.gameObject == objectCrack1 || other.gameObject == objectCrack2  || other.gameObject == objectCrack3 )
			{
				if (other.gameObject.GetComponent<ClassDestroyObjects> () != null) {
					other.gameObject.GetComponent<ClassDestroyObjects> ().setCrackFromCollision (null, 0);
					other.gameObject.GetComponent<ClassDestroyObjects> ().impactToDestroy *= kToDestroy;
				}
			}
		}
}
