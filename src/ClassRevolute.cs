/*
 * On its first trigger contact, connects this object's own HingeJoint2D to the touching body,
 * anchored at this object's centre, makes that body non-kinematic, turns the circle collider
 * solid, and ignores later contacts.
 */
using UnityEngine;

public class ClassRevolute : ClassBaseGameObject {

	private bool isJointExists = false;

	public override void Start () {
		base.Start ();
	}

	private void OnTriggerStay2D(Collider2D other) {
		if (!isJointExists) {
			Rigidbody2D body2 = other.gameObject.GetComponent<Rigidbody2D> ();
			HingeJoint2D joint = this.GetComponent<HingeJoint2D> ();
			joint.autoConfigureConnectedAnchor = false; 
			joint.connectedBody = body2;
			joint.anchor = new Vector2 (0F, 0F); 
			Vector2 localPosition2 = other.gameObject.transform.InverseTransformPoint (this.transform.position);
			joint.connectedAnchor = localPosition2;

			body2.isKinematic = false;
			isJointExists = true;
			this.GetComponent<CircleCollider2D> ().isTrigger = false;
		}
	}
}
