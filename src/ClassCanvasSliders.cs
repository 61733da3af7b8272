/*
 * On Awake, sets the world camera of the Canvas on this object to the scene's main camera.
 */
using UnityEngine;

public class ClassCanvasSliders : MonoBehaviour {
	
	private void Start() {
	}

	private void Awake() {
		this.GetComponent<Canvas>().worldCamera = Camera.main;
	}
}
