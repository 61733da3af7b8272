/*
 * Handles an egg that can be infected. prepareEpidemDisaster shows a distance circle that follows
 * the egg's skeleton. The egg is infected either by createAreaEpidemFromMouse or after waiting
 * while touched by a non-trigger collider. zarazhaem then spawns the spreading area, marks the egg
 * as dying and starts a 285-fixed-step animation coroutine that ends in areaDisasterOver and
 * shards. Both coroutines keep resetting the level's lose-wait timer while they run. The static
 * helpers use SendMessage, which also reaches private methods, to clear circles on every object
 * tagged "egg".
 */
using UnityEngine;
using System.Collections;
public class EggEpidem : ClassEggAnimation
{
	public GameObject areaEpidem, distanceEpidem;
	private GameObject cloneAreaEpidem, cloneDistanceEpidem;

	public static string EGG_EPIDEM_SELECTED	= "EGG_EPIDEM_SELECTED";

	public bool isEpidemAction, isExistsDistanceArea;
	public GameObject tSkelet;
	public Collider2D massCircle, biggestCircle;

	private int timerWaitZarazaInArea=0;
	/// <summary>
	/// This is the number of fixed steps the egg waits after contact before it becomes infected.
	/// </summary>
	public int timerBeforShowEpidemArea=118;

	private int timerWaitEpidemAction=0;
	private int timerAnimEpidem=0;


	public EggEpidem () {}

	// Use this for initialization
	public override void Start () {
		base.Start ();
	}

	//preparing to epidem disaster
	public void prepareEpidemDisaster() {
		// A dying egg, or one already showing its circle, gets no new circle.
		if(isStartDie) return;
		if(isExistsDistanceArea) return;
		//show epidem area
		if(!isEpidemAction && cloneDistanceEpidem==null) {
			cloneDistanceEpidem = GameObject.Instantiate(distanceEpidem, tSkelet.transform.position, Quaternion.identity);
			isExistsDistanceArea = true;
		}
	}
	//cancel epidem disaster
	public void cancelEpidemDisaster() {
		removeAreaDist();
	}
	public void areaDisasterOver() {
		isEpidemAction=false;
		createOskoloks();
	}
	//начинаем эпидемию
	public void createAreaEpidemFromMouse() {
		if(isStartDie) return; 
		// After infection, distance circles are removed from every egg before the selection is
		// posted.
		zarazhaem();
		RemoveAreaDistAll();
		NotificationCenter.getI.postNotification(EGG_EPIDEM_SELECTED, gameObject);
	}
	private void zarazhaem() {
		if(isStartDie) return; 
		// The circle must be removed before isEpidemAction becomes true, since removeAreaDist does
		// nothing once it is true.
		removeAreaDist();
		cloneAreaEpidem = GameObject.Instantiate(areaEpidem, transform.position, Quaternion.identity);
		cloneAreaEpidem.GetComponent<ClassEpidemArea>().eggParentObjectClass = this;
		isEpidemAction=true;
		isInEpidemArea=true;
		// isStartDie blocks every later epidemic call, and it also stops Update from moving the
		// circle.
		isStartDie=true;
		body.WakeUp();
		playFirstAnimEpidem();
	}
	//start if trigger was intersectuated
	public void setInEpidemArea(Collider2D myColider) {
		if(isStartDie) return; 
		if(isInEpidemArea) return;
		// isInEpidemArea is set at once, so repeated contacts cannot start further waiting
		// coroutines.
		if(!myColider.isTrigger && !isInEpidemArea) {
			isInEpidemArea=true;
			StartCoroutine(waitEpidemFU());
		}
	}
	              
	private IEnumerator waitEpidemFU() {
		// With the default of 118, the loop yields 118 fixed updates and then infects the egg.
		while(timerWaitZarazaInArea++ < timerBeforShowEpidemArea) {
			ClassLevelController.LevelController.resetTimeWaitLose();
			yield return new WaitForFixedUpdate();
		}
		zarazhaem();
	}


	// Update is called once per frame
	public override void Update () {
		base.Update ();
		if(isStartDie) return; 
		if(cloneDistanceEpidem!=null) {
			//круг расстояния следует за скелетом яйца
			cloneDistanceEpidem.transform.position=tSkelet.transform.position;
		}
	}


	//анимация "сейчас начнется эпидемия"
	public void playFirstAnimEpidem() {
		playAnim(EggAnimEpidem, 1);
		isLockBaseAnim=true;
		ClassLevelController.LevelController.resetTimeWaitLose();
		StartCoroutine(actionAnimEpidem());

	}
	private IEnumerator actionAnimEpidem() {
		// On this timeline the sneeze plays at step 85 and stops at 131. The double sneeze plays
		// at 201, stops at 229, and plays again at 271, running until the loop ends at 285.
		while(timerAnimEpidem++ < 285) {
			ClassLevelController.LevelController.resetTimeWaitLose();
			if(timerAnimEpidem==85) playAnim(EggAnimChih, 1);
			if(timerAnimEpidem==85+46) stopJustAnimation();
			if(timerAnimEpidem==201) playAnim(EggAnimChihDouble, 1);
			if(timerAnimEpidem==201+28) stopJustAnimation();
			if(timerAnimEpidem==271) playAnim(EggAnimChihDouble, 1);
			yield return new WaitForFixedUpdate();
		}
		//когда анимация отыграна - эпидемия окончена, создаем осколки
		stopJustAnimation();
		areaDisasterOver();
	}

	//анимация первая закончена
	public void endFirstAnimEpidem() {

	}
	//закончена анимация "тыц"
	public void stopAnimChih() {
	}
	//закончена анимация удвоенного "тык"+"тык"
	public void stopAnimChihDouble() {
	}

	public void stopAnimChihDoubleBreack() {

	}

	//ищем все другие эпидемии и убиваем их отделения
	public static void RemoveAreaEpidemAll() {
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("egg");
		foreach(GameObject go in gos) {
			go.SendMessage("removeAreaEpidem");
		}
	}
	//убиваем круг показывающий распространение эпидемии
	private void removeAreaEpidem() {
		if(cloneAreaEpidem!=null) {
			cloneAreaEpidem.GetComponent<ClassEpidemArea>().startHide();
			cloneAreaEpidem=null;
		}
	}

	//ищем все другие эпидемии и убиваем их отделения
	public static void RemoveAreaDistAll() {
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("egg");
		foreach(GameObject go in gos) {
			go.SendMessage("removeAreaDist");
		}
	}
	//убиваем круг показывающий распространение эпидемии
	private void removeAreaDist() {
		// The distance circle is kept while an epidemic is active.
		if(!isEpidemAction && cloneDistanceEpidem!=null) {
			GameObject.DestroyObject(cloneDistanceEpidem);
			cloneDistanceEpidem=null;
			isExistsDistanceArea=false;
			body.WakeUp();
		}
	}


	public override void destroy() {
		// The isDestroyWas guard makes this teardown run only once.
		if(isDestroyWas) return;
		removeAreaEpidem();
		removeAreaDist();
		base.destroy();
	}

}
