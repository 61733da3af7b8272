/*
 * Homut whose Start sets isDestoryAfterJoint, so joining clears isLive.
 */
using UnityEngine;

public class ClassJointFixed : ClassHomut {

	public override void Start () {
		base.Start ();
		isDestoryAfterJoint = true;
	}

}
