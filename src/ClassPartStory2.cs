/*
 * The start point sits above the screen top: a rect 300 high gives worldScreenSize.y + 3.6.
 */
using UnityEngine;

public class ClassPartStory2 : ClassBasePartStory {

	public override Vector3 getPointOutOfScreen() {
		float selfHeight=GetComponent<RectTransform>().rect.size.y/100;
		float pY=worldScreenSize.y+selfHeight * 1.2f;
		return new Vector3 (transform.position.x,pY,transform.position.z);
	}
}
