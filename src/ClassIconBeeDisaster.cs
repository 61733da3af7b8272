/*
 * Drives the swarm disaster icon. Activating it spawns a ClassUley object from the uley prefab and
 * waits for an egg press, which starts the timed disaster and sends the bees to that egg. While
 * the swarm runs, EGG_DIE notifications retarget the bees to the nearest usable egg, or deactivate
 * the icon when none is left. Deactivation, the timer and a COUNT_BEE_0 notification from the
 * current uley all send the bees home or finish the disaster. destroy removes all three
 * NotificationCenter callbacks this class registers.
 */
using UnityEngine;

public class ClassIconBeeDisaster : ClassBaseIconDisaster {
	/// <summary>
	/// Static counter shared by every instance; each Start increments it and copies the new value
	/// into idd, so the first icon to start gets 1 and the second gets 2.
	/// </summary>
	private static int ID = 0;
	
	public GameObject uley;
	/// <summary>
	/// Copied by value into the spawned ClassUley in setActivate, along with k_Forse and
	/// isOskConnected, so changing these later does not reach an uley that already exists.
	/// </summary>
	public float otskokBee = 45;
	private bool isUleyCreated;
	private GameObject curUley;
	private GameObject curAimEgg;
	
	/// <summary>
	/// Base duration for the timer, scaled by 1.15 and rounded in startSwarmToAim: 15 gives 17.25,
	/// which rounds to 17.
	/// </summary>
	public int timerAction = 15;
	
	public float k_Forse = 1;
	private int idd;
	public bool isOskConnected = true;
	
	public ClassIconBeeDisaster() {}
	
	public override void Start() {
		base.Start();
		
		nameDisaster = "SWARM";
		nameDisasterEnglish = nameDisaster;
		isWithTimer = true;
		
		ID++;
		idd = ID;
		
		isLoopSoundAction = true;
		volumeAction = 0.5f;
		
		if(ClassFlags.IsXiaomi) {
			nameDisaster = "一群";
		}
	}

	public override void setActivate() {
		base.setActivate();
		// After the base call, an already started swarm is left alone. Otherwise any earlier uley
		// is sent home and its EGG_DIE subscription is dropped before a new uley is spawned.
		if(isStarted) {
			return;
		}
		
		if(curUley != null) {
			curUley.GetComponent<ClassUley>().startBeesFlyToHome();
			NotificationCenter.getI.removeCallback(Egg.EGG_DIE, eggHasDied);
		}
		
		// x = 0 and the height from worldScreenSize.y place the new uley at the top edge in world
		// units.
		Vector3 pos = new Vector3(0, worldScreenSize.y, 0);
		curUley = Instantiate(uley, pos, Quaternion.identity);
		curUley.GetComponent<ClassUley>().otskokBee = otskokBee;
		curUley.GetComponent<ClassUley>().k_Forse = k_Forse;
		curUley.GetComponent<ClassUley>().isOskConnected = isOskConnected;
		
		
		isUleyCreated = true;
		// Only the first egg press counts, because startSwarmToAim unsubscribes itself.
		NotificationCenter.getI.addCallback(Egg.EGG_MOUSE_DOWN, startSwarmToAim);
		NotificationCenter.getI.addCallback(ClassUley.COUNT_BEE_0, removeEmptyUley);
	}

	public override void setStartDisaster(bool isStartTimer = false, int timeWork = 10) {
		base.setStartDisaster(isStartTimer, timeWork);
		
		ClassAchievements.MakeAchiByName(ClassAchievements.USE_SWARM);
	}

	public override void setDeactivate() {
		if(isActivate) {
			base.setDeactivate();
			
			curUley.GetComponent<ClassUley>().startBeesFlyToHome();
			NotificationCenter.getI.removeCallback(Egg.EGG_MOUSE_DOWN, startSwarmToAim);
		}
	}
	
	/// <summary>
	/// Only another ClassIconBeeDisaster starting stops this one; any other disaster type leaves
	/// the swarm running.
	/// </summary>
	public override void setDeactivateByStartedOtherDisaster(ClassBaseIconDisaster classObjectStartedDisaster) {
		if(classObjectStartedDisaster is ClassIconBeeDisaster) {
			base.setDeactivateByStartedOtherDisaster(classObjectStartedDisaster);
		}
	}

	public override void stop() {
		base.stop();
		
		NotificationCenter.getI.removeCallback(Egg.EGG_DIE, eggHasDied);
	}

	/// <summary>
	/// sender is the pressed egg. The timer starts first, then the press subscription is dropped so
	/// later presses are ignored, then the bees are aimed and EGG_DIE is watched so they can follow
	/// the target.
	/// </summary>
	public void startSwarmToAim(object sender) {
		setStartDisaster(isWithTimer, Mathf.RoundToInt(timerAction * 1.15f));

		NotificationCenter.getI.removeCallback(Egg.EGG_MOUSE_DOWN, startSwarmToAim);
		
		curUley.GetComponent<ClassUley>().startBeesFlyToAim(sender);
		curAimEgg = (GameObject)sender;
		NotificationCenter.getI.addCallback(Egg.EGG_DIE, eggHasDied);
	}

	public void eggHasDied(object sender) {
		// Deaths of eggs other than the current target are ignored.
		if((GameObject)sender == curAimEgg) {
			GameObject newEgg = getNeastEgg((sender as GameObject).transform.position);
			if(newEgg != null) {
				curAimEgg = newEgg;
				curUley.GetComponent<ClassUley>().startBeesFlyToAim(newEgg);
			} else {
				setDeactivate();
				curAimEgg = null;
			}
		}
	}

	/// <summary>
	/// Scans every object tagged egg and returns the one closest to curAimPos, or null if none
	/// qualifies. Dead eggs are skipped, and so are eggs that have started dying unless
	/// isEpidemAction is set. minDist starts at int.MaxValue, so the first candidate found replaces
	/// it.
	/// </summary>
	private GameObject getNeastEgg(Vector3 curAimPos) {
		GameObject[] arrEggs = GameObject.FindGameObjectsWithTag("egg");
		
		float minDist = int.MaxValue;
		GameObject curEgg = null;
		foreach(GameObject item in arrEggs) {
			bool isD = false;
			if(item.GetComponent<Egg>().isStartDie && !item.GetComponent<Egg>().isEpidemAction) {
				isD = true;
			}
			if(item.GetComponent<Egg>().isDied) {
				isD = true;
			}
			if(isD) {
				continue;
			}
			float r = Vector3.Distance(curAimPos, item.transform.position);
			if(r < minDist) {
				minDist = r;
				curEgg = item;
			}
		}
		
		return curEgg;
	}

	private void removeEmptyUley(object sender) {
		GameObject item = (GameObject)sender;
		// Notifications from any uley other than curUley are ignored. setDeactivate runs before
		// curUley is cleared because it still calls into curUley. setDisasterOver is only reached
		// if the disaster had started.
		if(curUley == item) {
			setDeactivate();
			isUleyCreated = false;
			item.GetComponent<ClassUley>().isLive = false;

			curUley = null;
			
			NotificationCenter.getI.removeCallback(ClassUley.COUNT_BEE_0, removeEmptyUley);
			
			if(isStarted) {
				setDisasterOver();
			}
		}
	}
	
	/// <summary>
	/// Running out of time only sends the bees home. The disaster is then finished through
	/// setDisasterOver in removeEmptyUley.
	/// </summary>
	public override void timerOver() {
		setDeactivate();
	}
	
	public override void destroy() {
		NotificationCenter.getI.removeCallback(ClassUley.COUNT_BEE_0, removeEmptyUley);
		NotificationCenter.getI.removeCallback(Egg.EGG_DIE, eggHasDied);
		NotificationCenter.getI.removeCallback(Egg.EGG_MOUSE_DOWN, startSwarmToAim);
		
		base.destroy();
	}
}
