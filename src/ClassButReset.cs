/*
 * Pauses or resumes the attached Animator by setting its playback speed to zero or one.
 */
using UnityEngine;

public class ClassButReset : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	public void playAnimate() {
		GetComponent<Animator> ().speed = 1f;
	}

	public void stopAnimate() {
		GetComponent<Animator> ().speed = 0f;
	}
}
