/*
 * An empty subclass of ClassDestroyObjects whose Start only forwards to the base Start.
 */
using UnityEngine;

public class ClassBaseCircleObject : ClassDestroyObjects {

	public override void Start() {
		base.Start ();
	}
}
