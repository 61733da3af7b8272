/*
 * Menu button handler that loads the "Menu" scene through ClassFade.LoadLevel.
 */
using UnityEngine;

public class ClassWardRobeCanvasMenu : MonoBehaviour {

	void Start () {
	
	}
	
	public void onClickMenu(){
		ClassFade.LoadLevel("Menu");
	}
}
