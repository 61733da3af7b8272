/*
 * An egg body part animated under the name "telo" that can be pinned to a single frame. A
 * numFixedFramee of 0 or more shows that frame at start, and isFixedFramee stops setNeedFrame from
 * changing it.
 */
using UnityEngine;

public class ClassTeloEgg : ClassPartEgg {

	public bool isFixedFramee = false;
	public int numFixedFramee = -1;



	public override void Start() {

		// nameAnim is set before base.Start so the base setup runs with this animation name.
		nameAnim = "telo";

		base.Start ();

		if (numFixedFramee > -1) {
			gotoAndStop (nameAnim, numFixedFramee);
		}
	}

	public override void setNeedFrame() {

		if (isFixedFramee == true) {
			return;
		}

		base.setNeedFrame ();
	}



}
