/*
 * Shows or hides its hint object at Start according to isShowHint, and defines the
 * STRELKA_SELECTED name.
 */
using UnityEngine;

public class ClassStrelkaWind : ClassBaseGameObject {
	public static string STRELKA_SELECTED = "STRELKA_SELECTED";

	int cours;
	public bool isShowHint;
	public GameObject hint;

	public override void Start(){
		base.Start();
		hint.SetActive(isShowHint);
	}
}
