/*
 * Plays EggAnimStrah with argument 1 on an Egg entering this trigger, then clears isLive.
 */
using UnityEngine;

public class ClassAreaIspug : ClassBaseGameObject {


	public ClassAreaIspug() {
	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.GetComponent<Egg> () != null) {
			other.gameObject.GetComponent<Egg>().playAnim(ClassEggAnimation.EggAnimStrah, 1);	
			isLive = false;
		}
	}
}
