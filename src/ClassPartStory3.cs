/*
 * Story part that enters from the right with easeOutQuad; its start point is worldScreenSize.x
 * plus 1.2 times its width divided by 100.
 */
using UnityEngine;

public class ClassPartStory3 : ClassBasePartStory {
    public override void Start()
    {
        base.Start();
        easeType = iTween.EaseType.easeOutQuad;
    }

    public override Vector3 getPointOutOfScreen() {
		float selfWidth=GetComponent<RectTransform>().rect.size.x/100;
		float pX=worldScreenSize.x+selfWidth * 1.2f;
		return new Vector3 (pX,transform.position.y,transform.position.z);
	}
}
