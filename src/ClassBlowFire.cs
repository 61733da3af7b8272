using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fire blast (the meteor's fireBlow, the fireball's boom): each static object it touches gets
/// onFireBlow once; the blast removes itself after timeLive seconds.
/// </summary>
public class ClassBlowFire : MonoBehaviour {
	public float timeLive = 1f;

	private List<ClassStaticObjects> arrFired = new List<ClassStaticObjects>();

	void Start() {
		Destroy(gameObject, timeLive);
	}

	void OnTriggerEnter2D(Collider2D other) {
		inTrigger(other);
	}

	void OnTriggerStay2D(Collider2D other) {
		inTrigger(other);
	}

	void inTrigger(Collider2D other) {
		ClassStaticObjects so = other.gameObject.GetComponent<ClassStaticObjects>();
		if (so != null && !arrFired.Contains(so)) {
			arrFired.Add(so);
			so.onFireBlow(this);
		}
	}
}
