using UnityEngine;

public class ClassIconBallDisaster : ClassBaseIconDisaster
{
	public GameObject fireball;
	private ClassFireBall curBall;


	public int idd;
	public static int ID=0;

	public float kForce=1;
	public float kRadiusBlow=1;

	public override void Start () {
		base.Start ();
		// ID counts across the whole session and is never reset here, so idd keeps growing between
		// scenes.
		ID++;
		idd=ID;
		nameDisaster="Ball Lightning";
		nameDisasterEnglish=nameDisaster;
		if(ClassFlags.IsXiaomi) nameDisaster="球闪电";
	}

	//select disaster icon
	public override void setActivate() {
		base.setActivate();
		ClassPicFon.PicFon.startFlash();
		if(!isStarted) {
			// The ball is created half a second later. createBall checks isActivate again, so
			// deselecting within that delay spawns nothing. A creation still pending from an earlier
			// selection is cancelled, so only one ball comes.
			CancelInvoke("createBall");
			Invoke("createBall", 0.5f);
		}
	}
	//создадим мяч, чтобы потом его показать, когда его выбрали
	private void createBall() {
		if(isActivate) {
			// The ball spawns at the horizontal centre, three quarters of worldScreenSize.y up.
			GameObject clone = GameObject.Instantiate(fireball, new Vector3(0, worldScreenSize.y*0.75f, 0), Quaternion.identity); 
			curBall=clone.GetComponent<ClassFireBall>();
			curBall.kForce*=kForce;
			curBall.kRadiusBlow*=kRadiusBlow;
			// Both callbacks stay subscribed until the matching event arrives for this ball. The
			// sender check filters out balls from other icons.
			NotificationCenter.getI.addCallback(ClassFireBall.BALL_START_GO, startBallToAim);
			NotificationCenter.getI.addCallback(ClassFireBall.BALL_DESTROYED, ballDestroyed);
		}
	}
	private void startBallToAim(object sender) {
		if(curBall!=null && (GameObject)sender == curBall.gameObject) {
			// The disaster counts as started only when the ball is launched, not when it is
			// created.
			setStartDisaster();
			//level achievement
			ClassAchievements.MakeAchiByName(ClassAchievements.USE_FIREBALL);
			
			NotificationCenter.getI.removeCallback(ClassFireBall.BALL_START_GO, startBallToAim);
		}
	}
	private void ballDestroyed(object sender) {
		GameObject go=(GameObject)sender;
		if(curBall!=null && curBall.gameObject==go) {
			setDeactivate();
			curBall=null;
			setDisasterOver();
			NotificationCenter.getI.removeCallback(ClassFireBall.BALL_DESTROYED, ballDestroyed);
		}
	}

	/// <summary>
	/// Left empty so that another disaster starting does not cancel a ball in flight.
	/// </summary>
	public override void setDeactivateByStartedOtherDisaster(ClassBaseIconDisaster classObjectStartedDisaster){}

	public override void setDeactivate() {
		base.setDeactivate();
		// A ball that is already being destroyed is left alone; ballDestroyed will finish the
		// cleanup.
		if(curBall!=null && !curBall.isDestroyStart) {
			curBall.cancelFireBall();
			curBall=null;
		}
		// A launched ball ends the disaster at once when it is deselected.
		if(isStarted) {
			setDisasterOver();
		}
	}

	//убираем слушателей событий
	private void removeListeners() {
		NotificationCenter.getI.removeCallback(ClassFireBall.BALL_START_GO, startBallToAim);
		NotificationCenter.getI.removeCallback(ClassFireBall.BALL_DESTROYED, ballDestroyed);
	}

	public override void destroy ()
	{
		removeListeners();
		base.destroy ();
	}
}
