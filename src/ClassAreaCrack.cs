/*
 * Cracks objects entering this trigger through ClassDestroyObjects and divides their
 * impactToDestroy by kToDestroy. When objectCrack is set, Start limits this to that object;
 * otherwise every entering object counts.
 */
using UnityEngine;

public class ClassAreaCrack : ClassBaseGameObject {
	public GameObject objectCrack;
	public float kToDestroy = 1f;
	bool isForAll = true;
	public override void Start()
	{
		base.Start();
		if (objectCrack != null)
		{
			isForAll = false;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (isForAll) {
			setCrack(other);
		}else
		if (other.gameObject == objectCrack)
			{
				setCrack(other);
			}
	}

	void setCrack(Collider2D other){
		if (other.gameObject.GetComponent<ClassDestroyObjects> () != null) {
			other.gameObject.GetComponent<ClassDestroyObjects> ().setCrackFromCollision (null, 0);
			// For example, kToDestroy 2 turns an impactToDestroy of 10 into 5. isLive is cleared
			// only when a ClassDestroyObjects was found.
			other.gameObject.GetComponent<ClassDestroyObjects> ().impactToDestroy /= kToDestroy;
			isLive = false;
		}
	}
}
