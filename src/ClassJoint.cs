using UnityEngine;

/// <summary>
/// Same gathering as ClassHomut, but the bodies are joined by a HingeJoint2D, so they can turn
/// about this object's position.
/// </summary>
public class ClassJoint : ClassBaseGameObject {

	public bool isAutomatic = true;
	private Rigidbody2D body1;
	private Rigidbody2D body2;
	private bool isJointExists = false;
	private bool isStartDestroy = false;
	private HingeJoint2D joint;

	public override void Start () {
		base.Start ();
	}

	public override void Update () {
		base.Update ();
		if (!this.isAutomatic)
			return;

		if (isJointExists) {
			if (body1 == null || body2 == null) { //Если склепка была разрушена или разрушена homutEgg, то запускаем плавное удаление кружочка (склепки - homuta)
				if (!isStartDestroy) {
					startAlphaTo0 (true, 0.03f);
					isStartDestroy = true;
				}
			}
		}
	}

	private void OnTriggerStay2D(Collider2D other) { 
		if (!this.isAutomatic)
			return;

		//Если кружочку ещё никто не дал связи, то её дает первый попавшийся объект
		if (!isJointExists) {
			if (other.isTrigger)
				return;
			if (other.gameObject.GetComponent<Rigidbody2D> () == null)
				return;
			// Each trigger call adds at most one body. The joint is made on a later call once both
			// are known.
			if (body1 == null) { //Первое тело
				body1 = other.gameObject.GetComponent<Rigidbody2D> ();
			} else if (body2 == null) { //Второе тело
				body2 = other.gameObject.GetComponent<Rigidbody2D> ();
				if (body2 == body1) { //Если второе тело равняется первому - нам нечего делать
					body2 = null;
					return;
				}

			} else { //Если кружочек может узнать куда цеплятся, то это делается здесь

				if (body2.gameObject.GetComponent<HingeJoint2D> () != null) { //В случае если тела более сложные, то может быть давно сущетвующий фиксированный сустав – и его привязывать нельзя. Поэтому если есть такой сустав в теле - выбираем инвертированную ситуацию
					Rigidbody2D temp = body2;
					body2 = body1;
					body1 = temp;
				}
				joint = body2.gameObject.AddComponent<HingeJoint2D> ();
				joint.autoConfigureConnectedAnchor = false;
				// The two hinged bodies do not collide with each other.
				joint.enableCollision = false;
				joint.connectedBody = body1;
				// The anchors are the same world point in each body's local space, so the pivot
				// starts where this object is.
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
				DestroyObject (this.GetComponent<BoxCollider2D> ());
				// After joining, isLive is always off, unlike ClassHomut, where
				// isDestoryAfterJoint decides it.
				this.isLive = false;
			}
		}
	}
}
