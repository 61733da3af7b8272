/*
 * Each frame, shows this sprite only while the watched renderer is enabled, and, if asked, only
 * while it shows the named sprite; it can also copy that renderer's material colour.
 */
using UnityEngine;

public class ClassZubEgg : MonoBehaviour {

	public SpriteRenderer mySprite;
	public SpriteRenderer lookToSprite;
	public bool isLookToActiveSprite=false;
	public bool isAlphaLikeParent=false;
	public string nameSptiteToActive=string.Empty;
	string curNameSprite=string.Empty;

	void Update () {
		bool setActive=lookToSprite.enabled;
		if(setActive && isLookToActiveSprite){
			setActive=nameSptiteToActive==lookToSprite.sprite.name;
		}

		mySprite.enabled=setActive;

		if(isAlphaLikeParent){
			mySprite.material.color=lookToSprite.material.color;
		}
	}
}
