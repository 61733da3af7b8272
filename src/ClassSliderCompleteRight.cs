/*
 * A level-complete side panel that starts hidden and then slides from off-screen right to its
 * placed position. Awake saves the scale and shrinks the panel to zero. On the 2nd Update it
 * restores the scale, saves the current position as the target and jumps off-screen; on the 30th
 * it starts an iTween move back that calls stopedInCenter on arrival. Subclasses change the
 * off-screen point and the timer's starting value.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ClassSliderCompleteRight : ClassBaseGameObject {

	/// <summary>
	/// Scale from the scene, saved in Awake before it is zeroed so waitABit can restore it.
	/// </summary>
	protected Vector3 startScale;
	protected int timerStart;

	protected Vector3 centerPos;
	protected float speedMove;

    public override void Start() {
		base.Start ();

		timerStart = 0;

		speedMove = 0.9f;

		// A deactivated object receives no Update calls, so below level 4 the panel never slides
		// in.
		if (ClassLevelController.NumLevel < 4) {
			gameObject.SetActive (false);
		}
    }

	void Awake() {
		startScale = transform.localScale;
		transform.localScale = new Vector3 (0, 0, 0);

	}



	public virtual Vector3 getPointOutOfScreen() {
		float lenght = GetComponent<RectTransform> ().rect.size.x/100;

		// Right screen edge plus half the panel width, with the rect width divided by 100 to get
		// world units.
		float posX = worldScreenSize.x + lenght/2;

		return new Vector3 (posX, transform.position.y, transform.position.z);
	}

	public void waitABit() {

		transform.localScale = startScale;
		centerPos = transform.position;
		transform.position = getPointOutOfScreen ();
	}

	/// <summary>
	/// In kids mode the panel stays off-screen and the level-menu buttons are not hidden.
	/// </summary>
	public void startMoveToCenter() {

		if (ClassFlags.IsKids) {
			return;
		}
		
		ClassLevelMenu.HideShowAllButtons (false);

		Hashtable parametrs = new Hashtable ();
		parametrs.Add ("position", centerPos);
		parametrs.Add ("time", speedMove);
		parametrs.Add ("looptype", iTween.LoopType.none);
		// Lets the move run even when Time.timeScale is 0, as it is while the game is paused.
		parametrs.Add ("ignoretimescale", true);
		parametrs.Add ("oncomplete", "stopedInCenter");
		iTween.MoveTo (gameObject, parametrs);
	}

	public virtual void clickIconDWS() {

		ClassLinks.ClickDWS ();
		ClassLinks.Analytic_CkickDws_INTERLEVEL ();
	}






	public override void removeFirstIfOutOfScreen() {}

	public override void Update() {
		base.Update ();

		timerStart++;

		if (timerStart == 2) {
			waitABit ();
		}

		if (timerStart == 30) {
			startMoveToCenter ();
		}
	}
}
