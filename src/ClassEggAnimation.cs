/*
 * Runs an egg character's idle animations and their sounds. Start loads the sound clips, gives the
 * egg a wardrobe ID, locks some idle clips for the NINJAS wardrobe and subscribes to disaster and
 * fire-ball notifications. Update counts frames, and once no clip is playing and a random pause
 * has passed it picks a weighted random clip through playAnim, which also starts the matching
 * sound. A notification schedules a fright clip after a random delay, and destroy unsubscribes
 * before handing over to the base class.
 */
using UnityEngine;

public class ClassEggAnimation : ClassDestroyObjects {
	public static string EggAnimStat = "eggAnimStat";	
	public static string EggAnimMorg = "eggAnimMorg";
	public static string EggAnimLookLeft = "eggAnimLookLeft";
	public static string EggAnimLookRight = "eggAnimLookRight";
	public static string EggAnimJump = "eggAnimJump";
	public static string EggAnimBol = "eggAnimBol";
	public static string EggAnimSmeh = "eggAnimSmeh";
	public static string EggAnimEpidem = "eggAnimEpidem";
	public static string EggAnimChih = "eggAnimChih";
	public static string EggAnimChihDouble = "eggAnimChihDouble";
	public static string EggAnimStrah = "eggAnimStrah";
	public static string EggAnimDyhanie = "eggAnimDyhanie";
	public static string EggAnimZevota = "eggAnimZevota2";
	
	public Animator anim;
	/// <summary>
	/// Holds the name of the clip last started by playAnim and is empty after stopJustAnimation;
	/// stopAnim and disasterStarted compare against it.
	/// </summary>
	private string nameAnimPlaing = string.Empty;
	
	
	public bool isPlaying;
	public bool isLockAnimJump; 
	public bool isLockAnimZevota;
	public bool isLockAnimDyhanie;
	public bool isInEpidemArea; 
	
	
	/// <summary>
	/// Counts Update ticks since the last accepted playAnim of any clip; playAnim refuses
	/// EggAnimBol until this count reaches 40.
	/// </summary>
	private int timeAfterBol;
	private int q;
	
	private int pauseAfterAmin;
	/// <summary>
	/// When true, Update stops right after base.Update, and disasterStarted ignores notifications.
	/// </summary>
	[HideInInspector]
	public bool isLockBaseAnim;
	
	private bool isNeedStrah;
	private int timeNeedStrah;
	
	/// <summary>
	/// A counter shared by all eggs that hands each started egg the next ID in 1..5, so the sixth
	/// egg gets 1 again; ClearStaticVar resets it so that the next egg to start gets 1.
	/// </summary>
	private static int NumID_ForWardRobe = 0;
	public int numID_ForWardRobe;	
	public bool isStartDie;
	
	public static bool IsStartFirstAnim; //true - заблокирована первая анимация
	
	private int pauseChavk;
	
	
	[HideInInspector]
	public ClassSound soundTresk;
	[HideInInspector]
	public ClassSound soundChih;
	[HideInInspector]
	public ClassSound soundSmeh;
	[HideInInspector]
	public ClassSound soundZevota;
	[HideInInspector]
	public ClassSound soundBol1;
	[HideInInspector]
	public ClassSound soundBol2;
	[HideInInspector]
	public ClassSound soundBol3;
	[HideInInspector]
	public ClassSound soundBol4;
	
	[HideInInspector]
	public ClassSound soundIspug1;
	[HideInInspector]
	public ClassSound soundIspug2;
	[HideInInspector]
	public ClassSound soundIspug3;
	
	[HideInInspector]
	public ClassSound soundDyh1;
	[HideInInspector]
	public ClassSound soundDyh2;
	[HideInInspector]
	public ClassSound soundDyh3;
	[HideInInspector]
	public ClassSound soundDyh4;
	
	private ClassSound[] arrSoundsBol = new ClassSound[4];
	private ClassSound[] arrSoundsIspug = new ClassSound[3];
	private ClassSound[] arrSoundsDyh = new ClassSound[4];
	
	public override void Start() {
		base.Start ();
		soundTresk = ClassSound.Init("treskEgg", gameObject);
		soundChih = ClassSound.Init("chih", gameObject);
		soundSmeh = ClassSound.Init("smeh", gameObject);
		soundZevota = ClassSound.Init("zevota", gameObject);

		soundBol1 = ClassSound.Init("bol0", gameObject);
		soundBol2 = ClassSound.Init("bol1", gameObject);
		soundBol3 = ClassSound.Init("bol2", gameObject);
		soundBol4 = ClassSound.Init("bol3", gameObject);
		arrSoundsBol[0] = soundBol1;
		arrSoundsBol[1] = soundBol2;
		arrSoundsBol[2] = soundBol3;
		arrSoundsBol[3] = soundBol4;
		
		soundIspug1 = ClassSound.Init("ispug_1", gameObject);
		soundIspug2 = ClassSound.Init("ispug_2", gameObject);
		soundIspug3 = ClassSound.Init("ispug_3", gameObject);
		arrSoundsIspug[0] = soundIspug1;
		arrSoundsIspug[1] = soundIspug2;
		arrSoundsIspug[2] = soundIspug3;

		soundDyh1 = ClassSound.Init("dyh1", gameObject);
		soundDyh2 = ClassSound.Init("dyh2", gameObject);
		soundDyh3 = ClassSound.Init("dyh3", gameObject);
		soundDyh4 = ClassSound.Init("dyh4", gameObject);
		arrSoundsDyh[0] = soundDyh1;
		arrSoundsDyh[1] = soundDyh2;
		arrSoundsDyh[2] = soundDyh3;
		arrSoundsDyh[3] = soundDyh4;
	
		NumID_ForWardRobe ++;
		if (NumID_ForWardRobe>5) NumID_ForWardRobe = 1;
		numID_ForWardRobe = NumID_ForWardRobe;
		
		//если быстрый гардероб
		string s = PlayerPrefs.GetString(ClassIconSliderWardrobe.NAME_WARDROBE, ClassIconSliderWardrobe.DEFAULT);
		// The NINJAS wardrobe locks jump, yawn and breathing in the main branches of the random
		// picker in Update.
		if (s == ClassIconSliderWardrobe.NINJAS) {
			isLockAnimJump = true;
			isLockAnimZevota = true;
			isLockAnimDyhanie = true;
		}
		// The first idle pause is 100 to 299 counted ticks, because the integer Random.Range
		// excludes its maximum.
		timerAfterAnim = Random.Range(100, 300);
		
		if (!IsStartFirstAnim) {
			//если нужно стартануть первую функцию дыхания
			if (Random.Range(1, 10) > 5) {
				// Setting the shared flag before the 2-second Invoke stops eggs that start
				// afterwards from scheduling their own first clip; the roll above passes for 6..9
				// out of 1..9, four chances in nine.
				IsStartFirstAnim = true;
				Invoke("startFirstAnim", 2);
			}
		}
		
		NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_START, disasterStarted);
		NotificationCenter.getI.addCallback(ClassFireBall.BALL_CREATED, disasterStarted);
	}
	
	private void startFirstAnim() {
		if (!isPlaying) {
			playAnim(EggAnimDyhanie, 1);
		}
	}
	
	private int timeIfStartSrah;
	private int timerAfterAnim;
	
	//eggAnimStrah
	private  void disasterStarted(object sender) {
		//если любое оружие начато - пугать
		if (!isLockBaseAnim && nameAnimPlaing != EggAnimStrah) {
			// timeIfStartSrah is 10..99 ticks, so a value of 30 makes Update play EggAnimStrah on
			// the 31st counted tick. A repeat notification that arrives before then restarts the
			// wait.
			isNeedStrah = true;
			timeNeedStrah = 0;
			timeIfStartSrah = Random.Range(10, 100);
		}
	}
	
	/// <summary>
	/// Freezes the animator at its current frame by setting its speed to 0 instead of disabling it.
	/// This is the only place here that clears isPlaying, which lets Update count toward the next
	/// clip after a fresh pause.
	/// </summary>
	public void stopJustAnimation() {
		nameAnimPlaing = string.Empty;
		anim.speed = 0;
		isPlaying = false;
		pauseAfterAmin = 0;
		timerAfterAnim = Random.Range(100,300);
	}
	
	public void stopIspugAnimation() {
		// Restarts the fright clip at normalized time 0.05 only while getIsExistsWorkedDisaster
		// reports true; otherwise it does nothing.
		if (ClassIconController.IconController.getIsExistsWorkedDisaster()) {
			anim.Play(EggAnimStrah, 0, 0.05f);
		}
	}
	
	/// <summary>
	/// Called during any other clip, this switches to EggAnimStat instead, so a second call is
	/// needed to actually stop.
	/// </summary>
	public void stopAnim() {
		if (nameAnimPlaing == EggAnimStat) { // если находимся в текущей медленной анимации - остановиться
			stopJustAnimation();	
		} else {
			playAnim(EggAnimStat, 1);
		}
	}
	
	public void playAnimBol() {
		playAnim(EggAnimBol, 1);
	}
	
	public virtual void playAnim(string nameAnim, float speedAnim = 1.0f) {
		//bol не запускать быстрее чем 1, 5 сек
		if (nameAnim == EggAnimBol&& timeAfterBol<40) {
			return;
		}
		// The cooldown restarts on every accepted clip, not only on EggAnimBol.
		timeAfterBol = 0;
		
		anim.speed = speedAnim;
		this.nameAnimPlaing = nameAnim;
		anim.enabled = true;
		anim.Play(nameAnim);
		isPlaying = true;
		// Playing any clip sets the shared flag, so eggs that start later skip the delayed
		// breathing start.
		IsStartFirstAnim = true;
		if (nameAnim == EggAnimBol) arrSoundsBol[Random.Range(0,arrSoundsBol.Length)].play(0.5f, false, false);
		if (nameAnim == EggAnimChih) soundChih.play(1, false, false);
		if (nameAnim == EggAnimChihDouble) soundChih.play(1, false, false);
		if (nameAnim == EggAnimStrah) Invoke("waitAnimIspug", Random.Range(0f, 1.5f));
		if (nameAnim == EggAnimDyhanie) arrSoundsDyh[Random.Range(0,arrSoundsDyh.Length)].play(0.25f, false, false);
		if (nameAnim == EggAnimSmeh) waitAnimSmeh();
		if (nameAnim == EggAnimZevota) soundZevota.play(0.4f, false, false);
	}
	
	//вызывать в скрипте для анимации 
	public virtual void waitAnimSmeh() {
		soundSmeh.play(0.2f, false, false); 
	}
	
	private void waitAnimIspug() {
		arrSoundsIspug[Random.Range(0,arrSoundsIspug.Length)].play(0.3f, false, false); 
	}
	
	public override void Update() {
		base.Update();
		if (isLockBaseAnim) {
			return;
		}
		
		if (isInEpidemArea) {
			return;
		}
		if (isDestroyStart) {
			return;
		}
		
		if (isStartDie) {
			return;
		}
		
		pauseChavk ++;
		timeAfterBol ++;
		
		if (isNeedStrah) {
			timeNeedStrah++;
			if (timeNeedStrah> 150) {
				isNeedStrah = false;
			}
		}
		
		if (isNeedStrah && timeNeedStrah > timeIfStartSrah) {
			playAnim(EggAnimStrah, 1);
			timeNeedStrah = 0;
			isNeedStrah = false;
		}
		
		
		if (!isPlaying) {
			//ожидание до следующей анимации
			pauseAfterAmin ++;
			
			// While a fright is pending, no idle clip starts, even after the pause has run out.
			if (pauseAfterAmin > timerAfterAnim) {
				//стартануть новую анимацию
				if (isNeedStrah) return;
				
				// s is 1..999. The range 951..999 yawns if yawn is unlocked and pauseChavk is over
				// 360, otherwise it looks left like 901..950. The range 801..900 jumps if jump is
				// unlocked and the rotation quaternion's z is under 0.02 in magnitude, otherwise
				// it looks right like 701..800. The range 401..700 breathes unless breathing is
				// locked, otherwise it plays EggAnimMorg like 201..400. The range 1..200 plays
				// EggAnimStat four times in nine and breathing otherwise.
				int s = Random.Range(1, 1000);
				if (s > 950 && !isLockAnimZevota && pauseChavk > 360) {
					playAnim(EggAnimZevota, 1f);
					pauseChavk = 0;
				} else if (s > 900) {
					playAnim(EggAnimLookLeft, 1f);
				} else if (s > 800 && !isLockAnimJump && Mathf.Abs(transform.rotation.z) < 0.02f) {
					playAnim(EggAnimJump, 1f);
				} else if (s > 700) {
					playAnim(EggAnimLookRight, 1f);
				} else if (s > 400 && !isLockAnimDyhanie) {
					playAnim(EggAnimDyhanie, 1f);
				} else if (s > 200) {
					playAnim(EggAnimMorg, 1f);
				} else {
					if (Random.Range(1, 10) > 5) {
						playAnim(EggAnimStat, 1f);
					} else {
						playAnim(EggAnimDyhanie, 1f);
					}
				}				
			}
		}
	}
	
	public void gotoAndPlay(string nameAnim, int numFrame) {
		float clipLength = getAnimLengh(nameAnim);
		// Converts a 1-based frame at 60 fps to normalized time, e.g. length 2 (120 frames) and
		// frame 61 gives 0.5; an unknown clip name (length 0) gives 0.
		float gotoTime = clipLength > 0 ? (numFrame - 1) / (clipLength * 60f) : 0;
		anim.Play(nameAnim, 0, gotoTime);
	}
	
	public float getAnimLengh(string nameAnim) {
		RuntimeAnimatorController ac = anim.runtimeAnimatorController;    
		float time = 0;
		// Scans every clip, and with duplicate names the last match wins. No match returns 0, and
		// the length found is in seconds.
		for(int i = 0; i < ac.animationClips.Length; i++)
		{
			if(ac.animationClips[i].name == nameAnim)        
			{
				time = ac.animationClips[i].length;
			}
		}
		return time;
	}
	
	public static void ClearStaticVar() {
		ClassEggAnimation.NumID_ForWardRobe = 0;
	}

	public override void destroy() {
		// Clearing the shared flag lets the next egg to start roll for the delayed breathing clip
		// again. The callbacks are removed before base.destroy, so this egg no longer reacts to
		// notifications.
		IsStartFirstAnim = false;
		NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_START, disasterStarted);
		NotificationCenter.getI.removeCallback(ClassFireBall.BALL_CREATED, disasterStarted);
		base.destroy();
	}
}
