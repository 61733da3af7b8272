/*
 * Metal that collisions, blasts and fire cannot destroy.
 */
using UnityEngine;

public class ClassMetal : ClassDestroyObjects
{
	// Use this for initialization
	void Start () {
		base.Start ();
		
		isAllowDestroyFromCollision=false;
		isAllowDestroyFromBlow=false;
		isAllowDestroyFromFire=false;
	}
}
