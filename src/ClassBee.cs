/*
 * Drives one bee as a 2D physics body that chases either a target object or a point beyond the
 * screen, and turns its sprite toward the current target every frame. ClassUley starts flights
 * through startFlyToAim and startFlyToHome. FixedUpdate then adds a clamped impulse on each step,
 * and collisions add a bounce that is limited in rate. Touching water stops the flight, lets
 * gravity act and fades the bee out. Fire blackens it and then breaks it into fragments.
 */
using UnityEngine;
using System;

public class ClassBee : ClassDestroyObjects
{
	public GameObject curAim;
	Vector3 posHome;
	bool isStartFly;

	float angry = 0.9f;
	public float otskok = 45;
    public float k_Forse = 1;
	int timeInWater;

	float dragFlyToAim = 6;

	public bool isOskConnected = true;

	Vector3 target;
	int pauseContrImp;

	bool isInFire;

	public override void Start()
	{
		base.Start();

		// posHome sits at 1.5 times worldScreenSize.y, past the height at which testBeeInHome
		// destroys the bee, so a bee heading home is removed before it arrives.
		posHome = new Vector3(0, worldScreenSize.y*1.5f);
		createOwnPhysicParam(100, 100);
		isTestOutScreen = false;
		timeInFire2 = 1;
		timeDestroyFromFire = 0;
	}

	public override void removeFirstIfOutOfScreen(){//for bee

	}

	/// <summary>
	/// Ignored once the bee is in water. The higher drag limits the speed that the impulses from
	/// FixedUpdate build up.
	/// </summary>
	public void startFlyToAim(GameObject objectAim){
		if (isInWater){
			return;
		}
		curAim = objectAim;
		body.drag = dragFlyToAim;
		isStartFly = true;
	}

	public void startFlyToHome(){
		if (isInWater){
			return;
		}
		curAim = null;
		target = posHome;
		isStartFly = true;
		// The fade begins two seconds later, whether or not the bee has left the screen by then.
		Invoke("startBeeAlphaTo0", 2);
	}

	void startBeeAlphaTo0(){
		startAlphaTo0(true, 0.05f);
	}

	public override void Update(){//for bee
		if (isPause){
			return;
		}
		base.Update();
		if (isInWater){
			// Counts Updates spent in water. The fade starts only once, on the 150th, and that
			// frame skips the turn toward the target.
			if (++timeInWater == 150){
				startAlphaTo0(true, 0.03f);
				return;
			}
		}
		Vector3 vectorToTarget = (target - transform.position).normalized;
		// Example: a target straight above gives Atan2 = 90°, so the rotation is 180°.
		float angle = (Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg) + 90;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}

	public override void FixedUpdate(){//for bee
		if (isPause) return;
		base.FixedUpdate();
		if (!isStartFly){
			return;
		}
		// With no aim, target keeps the posHome value set by startFlyToHome, and each step checks
		// whether the bee has passed the home height.
		if (curAim != null){
			target = curAim.transform.position;
		}else{
			testBeeInHome();
		}
		// Counts flight steps for the rate limit in contrImpuls.
		pauseContrImp++;

		float distance = Vector3.Distance(target, transform.position);
		// The clamp keeps the push between 0.005 and 0.01 before k_Forse is applied. With mass 1
		// at distance 2, 0.9 × 1 × 2 = 1.8 clamps to 0.01, so beyond a short range the push is
		// constant.
		float forse = angry*body.mass * distance;
		forse = Mathf.Clamp(forse, 0.005f, 0.01f);
		forse *= k_Forse;
		Vector3 dirNormolize = (target-transform.position).normalized;
		body.AddForce(dirNormolize * forse, ForceMode2D.Impulse);
	}

	void testBeeInHome(){
		if (transform.position.y > worldScreenSize.y){
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "water"){
			// Water gives the bee gravity, ends its flight, removes linear drag and stops the wing
			// flicker on its first child. isInWater also makes both start methods and both
			// collision handlers return early.
			body.gravityScale = 1;
			isInWater = true;
			isStartFly = false;
			body.angularDrag = 4;
			body.drag = 0;
			transform.GetChild(0).gameObject.GetComponent<ClassBeeWings>().stop();
		}
	}

	public override void OnCollisionEnter2D(Collision2D collision){//for bee
		if (isInWater){
			return;
		}
		contrImpuls(collision);
	}

	public override void OnCollisionStay2D(Collision2D collision){//for bee
		if (isInWater){
			return;
		}
		contrImpuls(collision);
	}

	/// <summary>
	/// Pushes the bee away from the first contact point, at most once every three flight steps. The
	/// impulse size is otskok × mass × 0.9 × 0.1, which is 4.05 × mass at the default 45.
	/// </summary>
	void contrImpuls(Collision2D collision){
		if (pauseContrImp > 2){
			pauseContrImp = 0;
			if (collision.contacts.Length > 0){
				ContactPoint2D collisionPoint = collision.contacts[0];
				Vector3 contactPos = collisionPoint.point;
				Vector3 dirNormolize = (contactPos-transform.position);
				dirNormolize = Vector3.Normalize(dirNormolize) * otskok * body.mass * angry * 0.1f;
				body.AddForce(-dirNormolize, ForceMode2D.Impulse);
			}
		}
	}

	public override void startDestroyFromFire(){
		startToBlack(0, 0.2f);
	}

	/// <summary>
	/// isInFire is set before createOskoloks, so any getter calls made while the fragments are
	/// created return the smaller fire values.
	/// </summary>
	public override void endActionBlack(){
		isInFire = true;
		createOskoloks();
	}

	public override Vector2 getImpForOskoloks(){
		if (isInFire){
			return new Vector2(0f, 0f);
		}
		return new Vector2(1.6f, 2.1f);
	}

	public override Vector2 getRotationForOskoloks(){
		if (isInFire){
			return new Vector2(0.01f, 0.02f);
		}
		return new Vector2(0.1f, 0.3f);
	}
}
