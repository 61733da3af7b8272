using UnityEngine;

/// <summary>
/// The fireball's explosion, made at the ball's spawn and dormant until startBoom. Its area is its
/// CircleCollider2D scaled by the radius factor, as ClassBlow scales a blow's; startBoom moves it to
/// the ball and makes it a blow (ClassBlow: joints off, push) and a fire blast (ClassBlowFire:
/// ignite, then the object is removed) for whatever the area touches.
/// </summary>
public class ClassBoom : MonoBehaviour {
	public AudioClip soundBlow;

	private float kRadius = 1f;
	private CircleCollider2D area;
	private bool isStarted;

	/// <summary>
	/// The parts are the one trigger area: count is not used, radius is the factor of the area.
	/// </summary>
	public void createParts(int count, float radius) {
		kRadius = radius;
		area = GetComponent<CircleCollider2D>();
		if (area == null) {
			area = gameObject.AddComponent<CircleCollider2D>();
		}
		area.isTrigger = true;
		area.enabled = false;
	}

	/// <summary>
	/// Acts once; the ball may ask again while it breaks.
	/// </summary>
	public void startBoom(GameObject parentObj, float kForce, Vector3 pos) {
		if (isStarted)
			return;
		isStarted = true;

		transform.position = pos;
		area.enabled = true;

		ClassBlow blow = gameObject.AddComponent<ClassBlow>();
		blow.parentObj = parentObj;
		blow.kForce = kForce;
		blow.kRadius = kRadius;
		blow.soundBlow = soundBlow;

		gameObject.AddComponent<ClassBlowFire>();
	}
}
