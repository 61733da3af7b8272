/*
 * Wall that fire and collisions cannot destroy but blasts can, and that is not kept as a real
 * dynamic body.
 */
using UnityEngine;

public class ClassStena : ClassDestroyObjects {


	// Use this for initialization
	void Start () {
		base.Start ();

		isAllowDestroyFromFire=false;
		isAllowDestroyFromCollision=false;

		isRealDynamicBody=false;
	}
}
