using UnityEngine;

/// <summary>
/// Clamp variant with no isAutomatic switch. The FixedJoint2D always goes on the body that has an
/// Egg component.
/// </summary>
public class ClassHomutEgg : ClassBaseGameObject {

	private Rigidbody2D body1;
	private Rigidbody2D body2;
	private Rigidbody2D eggBody;
	private Rigidbody2D otherBody;
	private bool isJointExists = false;
	private bool isStartDestroy = false;
	private FixedJoint2D joint;

	public override void Start () {
		base.Start ();
	}

	public override void Update () {
		base.Update ();
		if (isJointExists) {
			if (eggBody == null || otherBody == null) {   //Если склепка была разрушена или разрушена homutEgg, то запускаем плавное удаление кружочка (склепки - homuta)
				if (!isStartDestroy) {
					startAlphaTo0 (true, 0.03F);
					isStartDestroy = true;
				}
			}
		}
	}

	private void OnTriggerStay2D(Collider2D other) {

		if (!isJointExists) {
			if (other.isTrigger)
				return;
			if (other.gameObject.GetComponent<Rigidbody2D> () == null)
				return;
			if (body1 == null) { //Первое тело
				body1 = other.gameObject.GetComponent<Rigidbody2D> ();
			} else if (body2 == null) { //Второе тело
				body2 = other.gameObject.GetComponent<Rigidbody2D> ();
				if (body2 == body1) { //Если второе тело равняется первому - нам нечего делать
					body2 = null;
					return;
				}

			} else { //Если кружочек может узнать куда цеплятся, то это делается здесь
				//Поддерживаем условие, что первое тело - всегда Egg - яйцо
				if (body1.gameObject.GetComponent<Egg> () != null) {
					// If body1 has no Egg, body2 is taken as the egg without being checked.
					eggBody = body1;
					otherBody = body2;
				} else {
					eggBody = body2;
					otherBody = body1;
				}
				joint = eggBody.gameObject.AddComponent<FixedJoint2D> (); //создаём фиксированную связь естественно на яйце
				joint.autoConfigureConnectedAnchor = false;
				joint.connectedBody = otherBody;
				Vector2 localPosition1 = eggBody.gameObject.transform.InverseTransformPoint (this.transform.position);
				Vector2 localPosition2 = otherBody.gameObject.transform.InverseTransformPoint (this.transform.position);
				joint.anchor = localPosition1;
				joint.connectedAnchor = localPosition2;

				isJointExists = true;

				// eggBody must carry ClassStaticObjects, because it is read here with no null
				// check.
				eggBody.isKinematic = !eggBody.gameObject.GetComponent<ClassStaticObjects> ().isRealDynamicBody;
				if(otherBody.gameObject.GetComponent<ClassStaticObjects>()!=null) otherBody.isKinematic = !otherBody.gameObject.GetComponent<ClassStaticObjects> ().isRealDynamicBody;

				// The joint keeps its default enableCollision, unlike ClassHomut and ClassJoint.
				this.transform.parent = eggBody.gameObject.transform; //Делаем так, чтобы кружочек двигался вместе с телом
				DestroyObject (this.GetComponent<BoxCollider2D> ());
			}
		}
	}

	/// <summary>
	/// References and isJointExists are cleared first, so Update stops testing the bodies after
	/// destroy.
	/// </summary>
	public override void destroy () {
		body1 = null;
		body2 = null;
		isJointExists = false;
		joint = null;
		base.destroy ();
	}
		
}
