/*
 * Exposes the level-number and disaster-timer Text fields for assignment in the scene; the class
 * does no work of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassTextLevel : MonoBehaviour {

	public Text textNumLevel;
	public Text textTimerDisaster;



	void Start() {
	}

	void Update() {


	}




}
