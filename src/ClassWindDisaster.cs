/*
 * Runs the wind disaster in stages. Activation places arrow prompts at both screen edges and waits
 * for a mouse release, then for a press. A press inside the accepted band picks the wind direction
 * by screen half, starts the timed disaster and its sound, and calls StartOrStopVeterAll(true).
 * From then on, Update spawns wind sprites from one edge. Deactivation, stop and destroy remove
 * the listeners, arrows, hint and sound.
 */
using UnityEngine;

public class ClassWindDisaster : ClassBaseIconDisaster {

	public GameObject strelkaWind;
	public GameObject objVetrinka;
	public GameObject fingerStop;
	private GameObject clonLeftStrelka;
	private GameObject clonRightStrelka;
	public int timerAction = 15;
	public bool isShowHintLeft;
	public bool isShowHintRight;
	public bool isShowHintStop; //показывать подсказку палец - ветер сбрасывается кликом по экрану

	private ClassSound soundWind;

	public override void Start () {
		base.Start (); 
		soundWind = ClassSound.Init ("veter_action", null);
		isWithTimer = true;
		nameDisaster = "WIND";
		// The English name is copied before the Xiaomi branch localises nameDisaster, so it stays
		// "WIND".
		nameDisasterEnglish = this.nameDisaster;

		if (ClassFlags.IsXiaomi) {
			nameDisaster = "风";
		}
	}

	public override void setActivate() {
		base.setActivate ();

		// The arrows sit half the world width either side of the origin; the right clone's x scale
		// of -1 mirrors the same prefab.
		Vector3 positionLeft = new Vector3(-worldScreenSize.x/2, 0, 0);
		Vector3 positionRight = new Vector3(worldScreenSize.x/2, 0, 0);
		this.clonLeftStrelka = Instantiate(strelkaWind, positionLeft, Quaternion.identity);
		this.clonLeftStrelka.GetComponent<ClassStrelkaWind> ().isShowHint = this.isShowHintLeft;
		this.clonRightStrelka = Instantiate(strelkaWind, positionRight, Quaternion.identity);
		this.clonRightStrelka.GetComponent<ClassStrelkaWind> ().isShowHint = this.isShowHintRight;
		this.clonRightStrelka.transform.localScale = new Vector3 (-1, 1, 0);

		//блокируем взаимодействие с конструкцией до момента старта стрелочек
		NotificationCenter.getI.addCallback (ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
	}

	/// <summary>
	/// Fires on the first release after activation and then listens for presses, so a press only
	/// counts once a release has been seen.
	/// </summary>
	public void startListenerMouseDownToStartDisaster(object sender) {
		NotificationCenter.getI.removeCallback (ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
		NotificationCenter.getI.addCallback (ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
	}

	private void mouseDownToStart(object sender) {
		if (isPause) return;
		if (isActivate) {
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// collectedPlace equals half the height: with worldScreenSize.y 10, presses with world
			// |y| up to 5 count, and any others leave the listener waiting.
			float heightMoveArea = worldScreenSize.y/2;
			float collectedPlace = worldScreenSize.y - heightMoveArea;
			if (Mathf.Abs (mousePos.y) <= collectedPlace) {
				//направление ветра движение мыши с левой стороны экрана вправо, с правой стороны экрана влево
				if(mousePos.x>0) {
					ClassIconController.coursVeter = -1;
				} else {
					// A press at x exactly 0 also gets direction 1.
					ClassIconController.coursVeter = 1;
				}
				startVeter ();
			}
		}
	}

	private void startVeter() {
		// Removing the listeners first stops further presses from restarting the wind while it
		// runs.
		removeListeners ();
		DestroyObject (clonLeftStrelka);
		DestroyObject (clonRightStrelka);
		setStartDisaster (this.isWithTimer, this.timerAction);
		soundWind.play (volumeAction, false, true);
		if (this.isShowHintStop) {
			fingerStop.SetActive (true);
		}
		ClassDynamicObjects.StartOrStopVeterAll (true);
	}

	public override void setStartDisaster (bool isStartTimer = false, int timeWork = 10) {
		base.setStartDisaster (isStartTimer, timeWork);
		ClassAchievements.MakeAchiByName (ClassAchievements.USE_WIND);
	}

	public override void Update () {
		base.Update();
		if (isStarted) {
			if (!ClassLevelController.LevelController.isPause) {
				// Resetting to 3 with a predecrement spawns every fourth frame: starting from 0
				// the first frame spawns, then 2, 1 and 0 skip, and -1 spawns again.
				if (--this.pauseCreateVetrinka < 0) {
					this.pauseCreateVetrinka = 3;

					// Direction 1 spawns at x equal to the world width and -1 at minus that width;
					// y is random across twice the height.
					float positionX = worldScreenSize.x * ClassIconController.coursVeter;
					float positionY = Random.Range (-worldScreenSize.y, worldScreenSize.y);

					Vector3 position = new Vector3(positionX, positionY, this.transform.position.z);
					GameObject clon = Instantiate(objVetrinka, position, Quaternion.identity);
					// The x scale becomes -1.5 times the direction, flipping the sprite by
					// direction, while y and z are the prefab's values grown 1.5 times.
					clon.transform.localScale = new Vector3(-ClassIconController.coursVeter*1.5f, clon.transform.localScale.y*1.5f, clon.transform.localScale.z*1.5f);
				}
			}
		}
	}

	private int pauseCreateVetrinka = 0;

	public override void setDeactivateByStartedOtherDisaster (ClassBaseIconDisaster classObjectStartedDisaster) {
		//если вновь запущенно ПУ "ветер" то не нужно выключать ветер
		if (classObjectStartedDisaster is ClassWindDisaster) {
			// Other disaster types skip this block and leave this wind running; setDeactivate,
			// when it runs, then skips stopping the objects' wind and clears the flag.
			isWasRunOtherWind = true;
			base.setDeactivateByStartedOtherDisaster (classObjectStartedDisaster);
		}
	}

	private bool isWasRunOtherWind = false;

	public override void setDeactivate() {
		base.setDeactivate ();
		removeListeners ();
		if (!isWasRunOtherWind) {
			ClassDynamicObjects.StartOrStopVeterAll (false);
		} else {
			isWasRunOtherWind = false;
		}
		if (this.isShowHintStop) {
			fingerStop.SetActive (false);
		}
		DestroyObject(clonLeftStrelka);
		DestroyObject(clonRightStrelka);
	}

	/// <summary>
	/// Removes both callbacks because this may run in either listening stage.
	/// </summary>
	private void removeListeners() {
		NotificationCenter.getI.removeCallback (ClassLevelController.EVENT_MOUSE_DOWN, mouseDownToStart);
		NotificationCenter.getI.removeCallback (ClassLevelController.EVENT_MOUSE_UP, startListenerMouseDownToStartDisaster);
	}


	public override void stop() {
		base.stop ();
		if (this.isShowHintStop) {
			fingerStop.SetActive (false);
		}
		removeListeners ();
		setDisasterOver ();
	}

	public override void destroy() {
		if(soundWind!=null) soundWind.fading (true, 0.05f);
		base.destroy ();
	}

}
