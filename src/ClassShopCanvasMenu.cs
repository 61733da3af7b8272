/*
 * The menu button returns to the scene ClassFade recorded as last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassShopCanvasMenu : MonoBehaviour {

	void Start () {
		
	}
	
	public void onClickMenu(){
		ClassFade.LoadLevel (ClassFade.NameLastLevel, true);
	}
}
