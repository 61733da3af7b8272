/*
 * Calls createOskoloks on entering objects that have ClassDestroyObjects. When objectDestroy is
 * set, Start limits this to that object.
 */
using UnityEngine;

public class ClassAreaDestroyObject : ClassBaseGameObject {
	public GameObject objectDestroy;
	bool isForAll = true;
	public bool isDesroyAfterFirst = false;
	public override void Start()
	{
		base.Start();
		if (objectDestroy != null)
		{
			isForAll = false;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (isForAll) {
			setDestroy(other);
		}else
		if (other.gameObject == objectDestroy)
			{
				setDestroy(other);
			}
	}

	void setDestroy(Collider2D other){
		if (other.gameObject.GetComponent<ClassDestroyObjects> () != null) {
			other.gameObject.GetComponent<ClassDestroyObjects> ().createOskoloks ();
			// isLive becomes the inverse of isDesroyAfterFirst, and only after a
			// ClassDestroyObjects was found, so by default it stays true.
			isLive = !isDesroyAfterFirst;
		}
	}
}
