/*
 * Adds no behaviour beyond running the inherited Start.
 */
using UnityEngine;

public class ClassNozhRazlom : ClassBaseGameObject {

	void Start () {
		base.Start();
	}
}
