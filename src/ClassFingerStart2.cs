/*
 * Hint finger that hides itself at start and publishes itself through a static field; iconSelected
 * shows it and subscribes to mouse-down, and the next mouse-down destroys it.
 */
using UnityEngine;

public class ClassFingerStart2 : MonoBehaviour {
	public static ClassFingerStart2 FingerStart2 = null;
	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
		FingerStart2 = this;
	}

	public void iconSelected() {
		print ("ClassFingerStart2 iconSelected");
		gameObject.SetActive (true);
		NotificationCenter.getI.addCallback (ClassLevelController.EVENT_MOUSE_DOWN, iconStart);
	}

	public void iconStart(object e) {
		print ("ClassFingerStart2 iconStart");
		Destroy (gameObject);
	}

	public void iconUnselected() {
		gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy() {
		// Unsubscribing and clearing the static field keep callers from reaching a destroyed
		// object.
		NotificationCenter.getI.removeCallback (ClassLevelController.EVENT_MOUSE_DOWN, iconStart);
		FingerStart2 = null;
	}
}
