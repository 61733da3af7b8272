using UnityEngine;

/// <summary>
/// Clamp. It fixes the first two different non-trigger rigid bodies it overlaps with a FixedJoint2D
/// placed at its own position.
/// </summary>
public class ClassHomut : ClassBaseGameObject {

	public bool isAutomatic = true;
	public bool isDestoryAfterJoint;
	private Rigidbody2D body1;
	private Rigidbody2D body2;
	private bool isJointExists = false;
	private bool isStartDestroy = false;
	private FixedJoint2D joint;

	public override void Start () {
		base.Start ();
	}

	public override void Update () {
		base.Update ();
		if (!this.isAutomatic)
			return;
		
		if (isJointExists) {
			if (body1 == null || body2 == null) { //Если склепка была разрушена или разрушена homutEgg, то запускаем плавное удаление кружочка (склепки - homuta)
				// isStartDestroy makes the fade start once, not every frame.
				if (!isStartDestroy) {
					startAlphaTo0 (true, 0.03f);
					isStartDestroy = true;
				}
			}
		}
	}

	private void OnTriggerStay2D(Collider2D other) {
		if (!isAutomatic)
			return;
		
		//Если кружочку ещё никто не дал связи, то её дает первый попавшийся объект
		if (!isJointExists) {
			if (other.isTrigger)
				return;
			if (other.gameObject.GetComponent<Rigidbody2D> () == null)
				return;
			// Bodies are gathered over separate OnTriggerStay2D calls, so the joint is only built
			// on a later call after both are set.
			if (body1 == null) { //Первое тело
				body1 = other.gameObject.GetComponent<Rigidbody2D> ();
			} else if (body2 == null) { //Второе тело
				body2 = other.gameObject.GetComponent<Rigidbody2D> ();
				if (body2 == body1) { //Если второе тело равняется первому - нам нечего делать
					body2 = null;
					return;
				}

			} else { //Если кружочек может узнать куда цеплятся, то это делается здесь

				if (body2.gameObject.GetComponent<FixedJoint2D> () != null) { 
					//В случае если тела более сложные, то может быть давно сущетвующий фиксированный сустав – и его привязывать нельзя. Поэтому если есть такой сустав в теле - выбираем инвертированную ситуацию
					Rigidbody2D temp = body2;
					body2 = body1;
					body1 = temp;
				}
				joint = body2.gameObject.AddComponent<FixedJoint2D> ();
				joint.autoConfigureConnectedAnchor = false;
				joint.enableCollision = false;
				joint.connectedBody = body1;
				// Both anchors are this clamp's position in each body's local space, so the bodies
				// stay joined in their current relative pose.
				Vector2 localPosition1 = body1.gameObject.transform.InverseTransformPoint (this.transform.position);
				Vector2 localPosition2 = body2.gameObject.transform.InverseTransformPoint (this.transform.position);
				joint.anchor = localPosition2;
				joint.connectedAnchor = localPosition1;

				isJointExists = true;

				//Здесь устанавливаем из настроек – какого тела слушаются обрезанные объекты
				if(body1.gameObject.GetComponent<ClassStaticObjects>()!=null) body1.isKinematic = !body1.gameObject.GetComponent<ClassStaticObjects> ().isRealDynamicBody;
				if(body2.gameObject.GetComponent<ClassStaticObjects>()!=null) body2.isKinematic = !body2.gameObject.GetComponent<ClassStaticObjects> ().isRealDynamicBody;

				//Делаем так, чтобы кружочек двигался вместе с телом
				this.transform.parent = body1.gameObject.transform;
				// Removing the collider stops further trigger calls once the joint exists.
				DestroyObject (this.GetComponent<BoxCollider2D> ());
				// isLive is turned off only when isDestoryAfterJoint is set.
				isLive = !isDestoryAfterJoint;
			}
		}
	}
}
