/*
 * In-level free-play promo: opening hides the listed objects, freezes time and pauses the game.
 * Closing plays its own clip. stopAfterClose undoes every change and deactivates this object,
 * while stopAfterStart only stops the animation and leaves the pause in place.
 */
using UnityEngine;

public class ClassPlayFreeInLevel : ClassBaseAnimation {

	public GameObject[] arrGameObjHide;

	// Use this for initialization
	public override void Start () {
		base.Start ();
	}


	public void startAnimFree() {
		foreach (GameObject item in arrGameObjHide) {
			item.SetActive (false);
		}
		anim.Play ("animFreeInLevel");
		playAnimate ();
		Time.timeScale = 0;
		ClassBaseGameObject.SetPauseResumeGameToAll (true);
		ClassLevelController.LevelController.isPause = true;
	}

	public void stopAfterStart() {
		stopAnimate ();
	}

	public void stopAfterClose() {
		stopAnimate ();
		Time.timeScale = 1f;
		foreach (GameObject item in arrGameObjHide) {
			item.SetActive (true);
		}
		gameObject.SetActive (false);
		ClassBaseGameObject.SetPauseResumeGameToAll (false);
		ClassLevelController.LevelController.isPause = false;
	}

	public void closeAnimFree() {
		anim.Play ("animCloseFreeInLevel");
		playAnimate ();
	}


    public virtual void clickIconDWS()
    {
        ClassLinks.ClickDWS();
        ClassLinks.Analytic_CkickDws_SELECTOR();
    }

}
