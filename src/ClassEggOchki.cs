/*
 * Egg part whose animation name is set before base Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassEggOchki : ClassPartEgg {

	public override void Start () {
		nameAnim = "ochki";
		base.Start ();
	}
}
