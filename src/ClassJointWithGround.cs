/*
 * Extends ClassBaseGameObject with an empty trigger-stay handler and adds no behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClassJointWithGround : ClassBaseGameObject {
	

	void OnTriggerStay2D(Collider2D other) {
    }
}
