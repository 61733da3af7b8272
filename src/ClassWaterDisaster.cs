/*
 * Raises a body of water from below the screen and then lowers it again. It acts as a level-wide
 * singleton through the static WaterDisaster and IsWaterInAction, both cleared in OnDestroy. When
 * the rise nearly stops, it posts WATER_MAX and retargets further down. Once it sinks below its
 * start, it stops and posts WATER_OVER. Objects entering or leaving its trigger get inWaterEnter
 * or inWaterExit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassWaterDisaster : ClassBaseGameObject {

	public static ClassWaterDisaster WaterDisaster;

	Vector2 wantedPos;
	Vector2 startPos;
	Vector2 velocityWater;
	bool isWaterStopped;

	public static bool IsWaterInAction;
	float heightWater;
	float heightWater2;

	public static string WATER_OVER = "WATER_OVER";
	public static string WATER_MAX = "WATER_MAX";
	public Text textDebug;
	public float curUpYWater = -99;

	int cours = 1;
	ClassSound soundWater;

	public override void Start(){
		base.Start();
		soundWater = ClassSound.InitAndPlay("water", 1f, false, true);
		velocityWater = new Vector2(0, 1);
		heightWater = GetComponent<BoxCollider2D>().size.y;
		heightWater2 = render.bounds.size.y;
		startPos = new Vector2(0, Screen.height);
		Vector2 startTemp = Camera.main.ScreenToWorldPoint(startPos);
		// Example: with the screen top at world y 5 and a 6-unit collider, the start y is -5 -
		// 4.62 = -9.62. The goal of -3 puts the collider's top at 0.
		startPos = new Vector2(0, -startTemp.y - (heightWater / 1.3f));
		wantedPos = new Vector2(0, -heightWater/2);
		transform.position = startPos;
		cours = 1;

		WaterDisaster = this;
		IsWaterInAction = true;
	}

	public void setCoursDown(){
		cours = -1;
		wantedPos = startPos;
		// Doubling the start y sends the goal twice as far down, so the slow 7 s ease is still
		// moving when it crosses startPos.
		wantedPos.y *= 2;
	} 

	void FixedUpdate(){
		if (isWaterStopped) return;
		if (cours == 1){
			transform.position = Vector2.SmoothDamp(transform.position, wantedPos, ref velocityWater, 2, Mathf.Infinity, Time.deltaTime);
			transform.position = new Vector3(transform.position.x, transform.position.y, 8);

			// The rise counts as finished when the vertical speed drops to 0.01 or below.
			if (velocityWater.y <= 0.01){
				setCoursDown();
				print("ClassWaterDisaster WATER_MAX");
				NotificationCenter.getI.postNotification(WATER_MAX, gameObject);
			}
		}else{//WATER POINT DOWN
			transform.position = Vector2.SmoothDamp(transform.position, wantedPos, ref velocityWater, 7, Mathf.Infinity, Time.deltaTime);
			transform.position = new Vector3(transform.position.x, transform.position.y, 8);

			if (transform.position.y < startPos.y){
				isWaterStopped = true;
				NotificationCenter.getI.postNotification(WATER_OVER, gameObject);
			}
		}
		// curUpYWater tracks the water's top edge. Each moving step also resets the level
		// controller's lose timer.
		curUpYWater = transform.position.y + heightWater/2;
		ClassLevelController.LevelController.resetTimeWaitLose();
	}

	void OnTriggerEnter2D(Collider2D other){
		ClassBaseGameObject gObj = other.gameObject.GetComponent<ClassBaseGameObject>();
		if (gObj != null){
			gObj.inWaterEnter();
		}
	}

	void OnTriggerExit2D(Collider2D other){
		ClassBaseGameObject gObj = other.gameObject.GetComponent<ClassBaseGameObject>();
		if (gObj != null){
			gObj.inWaterExit();
		}
	}

	void OnDestroy(){
		if (soundWater != null){
			soundWater.fading(true);
		}
		IsWaterInAction = false;
		WaterDisaster = null;
		curUpYWater = -99;
	}
}
