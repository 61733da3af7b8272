/*
 * When objExitArea leaves this trigger, it removes all Rigidbody2D constraints from
 * objCancelFrizPos, then clears isLive. A missing reference clears isLive at the first exit of
 * anything.
 */
using UnityEngine;

public class ClassAreaCancelFrizPosition : ClassBaseGameObject {
	public GameObject objExitArea;
	public GameObject objCancelFrizPos;

	void OnTriggerExit2D(Collider2D other){
		if (objCancelFrizPos == null)
		{
			isLive = false;
			return;
		}
		if (objExitArea == null)
		{
			isLive = false;
			return;
		}
		if (other.gameObject == objExitArea) {
			Rigidbody2D rg = objCancelFrizPos.GetComponent<Rigidbody2D> ();
			if (rg != null) {
				rg.constraints = RigidbodyConstraints2D.None;
			}
			isLive = false;
		}
	}
}
