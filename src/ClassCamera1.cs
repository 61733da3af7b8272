/*
 * A MonoBehaviour with empty Start and Update methods, so attaching it adds no behavior.
 */
using UnityEngine;

public class ClassCamera1 : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}
}
