/*
 * Ground tile with two added behaviours. Any ClassDestroyObjects that enters its trigger is broken
 * into fragments, unless isDestroyTriggerOff is set. Unity mouse callbacks are rebroadcast through
 * NotificationCenter under the MOUSE_* names, with this object as the payload. generateMouseDown
 * and generateMouseUp fire the same notifications from code.
 */
using UnityEngine;

public class ClassGround : ClassGroundRazlom {

	public bool isDestroyTriggerOff;

	public GameObject limitTectonicLeft;
	public GameObject limitTectonicRight;
	public GameObject limitTectonicUp;
	public GameObject limitTectonicDown;
	public bool isOffTectonicMoveDown;
	public bool isIgnorLimitsUp;

	[HideInInspector]
	public bool isGenerateMouse;
	public float intensity = 0.5f;

	public override void Start(){
		base.Start();
	}

	public override void OnTriggerEnter2D(Collider2D other){
		base.OnTriggerEnter2D(other);
		if (isDestroyTriggerOff){
			return;
		}
		var destroyObject = other.gameObject.GetComponent<ClassDestroyObjects>();
		if (destroyObject != null){
			destroyObject.createOskoloks();
		}
	}

	public static string MOUSE_DOWN = "MOUSE_DOWN";
	public static string MOUSE_UP = "MOUSE_UP";
	public static string MOUSE_MOVE = "MOUSE_MOVE";
	public static string MOUSE_EXIT = "MOUSE_EXIT";
	public static string MOUSE_ENTER = "MOUSE_ENTER";
	public static string MOUSE_OVER = "MOUSE_OVER";

	public static void GenerateMouseDown(Vector2 point){
    }
	/// <summary>
	/// isGenerateMouse is raised before the handler posts, so a listener that reads it during the
	/// notification can tell a call from code apart from a real click. Each handler clears the flag
	/// after posting.
	/// </summary>
	public void generateMouseDown(){
		isGenerateMouse = true;
		OnMouseDown();
	}

	public void generateMouseUp(){
		isGenerateMouse = true;
		OnMouseUp();
	}

	//METHODS NOTIFICATION ON_MOUSE

	public void OnMouseDown() {
		// While the level is paused, nothing is posted and the flag is not cleared, so a call from
		// code made during a pause leaves isGenerateMouse true.
		if (ClassLevelController.LevelController.isPause){
			return;
		}
		NotificationCenter.getI.postNotification(MOUSE_DOWN, gameObject);
		isGenerateMouse = false;
    }

    public void OnMouseUp() {
		if (ClassLevelController.LevelController.isPause){
			return;
		}
		NotificationCenter.getI.postNotification(MOUSE_UP, gameObject);
		isGenerateMouse = false;
    }

	public void OnMouseEnter(){
		if (ClassLevelController.LevelController.isPause){
			return;
		}
		NotificationCenter.getI.postNotification(MOUSE_ENTER, gameObject);
		isGenerateMouse = false;
	}

	public void OnMouseExit(){
		if (ClassLevelController.LevelController.isPause){
			return;
		}
		NotificationCenter.getI.postNotification(MOUSE_EXIT, gameObject);
		isGenerateMouse = false;
	}

	public void OnMouseOver(){
		if (ClassLevelController.LevelController.isPause){
			return;
		}
		NotificationCenter.getI.postNotification(MOUSE_OVER, gameObject);
		isGenerateMouse = false;
	}
}
