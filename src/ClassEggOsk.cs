/*
 * Gives each shard an initial push by calling addImpuls once base setup has run.
 */
using UnityEngine;

public class ClassEggOsk : ClassOskolok {

	public override void Start() {
		base.Start();
		addImpuls(5, 3, 0.2f);
	}
}
