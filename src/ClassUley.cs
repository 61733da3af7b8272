/*
 * Hive whose child objects are its bees. Start numbers it from a shared counter, copies its tuning
 * values into every child's ClassBee, and starts a coroutine that eases the hive toward 0.7 of
 * worldScreenSize.y. startBeesFlyToAim and startBeesFlyToHome stop that movement and pass the
 * command to each bee still present. FixedUpdate reports a hive with no bees left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClassUley : ClassBaseGameObject {

	static int ID;
	[HideInInspector]
	public int idd;
	public bool isDestroyed;
	Vector3 velocityUley;
	Vector3 posEndUley;

	ArrayList arrBees = new ArrayList();
	public bool isOskConnected = true;
	public float otskokBee = 45;
    public float k_Forse = 1;

	public static string COUNT_BEE_0 = "COUNT_BEE_0";

	public override void Start(){
		base.Start();
		ID++;
		idd = ID;
		// Every child must carry ClassBee, or GetComponent returns null and the assignment throws.
		foreach(Transform child in transform){
			arrBees.Add(child.gameObject);
			child.gameObject.GetComponent<ClassBee>().otskok = otskokBee;
            child.gameObject.GetComponent<ClassBee>().k_Forse = k_Forse;
			child.gameObject.GetComponent<ClassBee>().isOskConnected = isOskConnected;
		}
		velocityUley = new Vector3(0, 5f, 0);
		posEndUley = new Vector3 (0, worldScreenSize.y*0.7f, 0);
		StartCoroutine("moveFirst");
	}

	public override void removeFirstIfOutOfScreen(){//for bee

	}

	IEnumerator moveFirst() {
		// Starts with an upward speed of 5 and 0.3 s smoothing, stepping every 0.01 s until
		// SmoothDamp reports zero velocity.
		while(velocityUley.magnitude > 0){
			transform.position = Vector3.SmoothDamp(transform.position, posEndUley, ref velocityUley, 0.3f);
			yield return new WaitForSeconds(0.01f);
		}
	}

	void FixedUpdate(){//for bee
		// Posted on every physics step while no children remain, not only once.
		if (transform.childCount == 0){
			NotificationCenter.getI.postNotification(COUNT_BEE_0, gameObject);
		}
	}

	public void startBeesFlyToAim(object target){
		StopCoroutine("moveFirst");
		foreach (GameObject child in arrBees){
			// A destroyed bee compares equal to null under Unity's overloaded ==, so it is
			// skipped.
			if (child != null){
				child.GetComponent<ClassBee>().startFlyToAim((GameObject)target);
			}
		}
	}

	public void startBeesFlyToHome(){
		StopCoroutine("moveFirst");
		foreach (GameObject child in arrBees){
			if (child != null){
				child.GetComponent<ClassBee>().startFlyToHome();
			}
		}
	}

	public override void destroy(){
		isDestroyed = true;
		StopCoroutine("moveFirst");
		arrBees = null;
		base.destroy();
	}
}
