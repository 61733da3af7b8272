using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Character part that shows the frame for the chosen costume; every live instance sits in a static
/// list so all parts can be moved to one frame together.
/// </summary>
public class ClassPartEgg : ClassBaseAnimation {
	private static ArrayList ArrPartEgg = new ArrayList();
	public bool isOffGardrobe = false;
	[HideInInspector] public string nameAnim = string.Empty;

	public override void Start () {
		base.Start ();
		
		stopAnimate();

		ArrPartEgg.Add(this);

		// The frame is set one physics step later, because the animation first resets every frame
		// to its start position and would undo an earlier set.
		StartCoroutine (setNeedFrameAfterStep ());
	}

	public void marker(){
	}

	private IEnumerator setNeedFrameAfterStep(){
		//сначала анимация сбрасывает позицию кадмых фреймов на начальное положение
		//поэтому ставим их туда сначала

		yield return new WaitForFixedUpdate();

		setNeedFrame();
	}

	private static void GotoAndStopNumFrame(int numFrame){
		foreach (ClassPartEgg part in ArrPartEgg) {
			part.gotoAndStopNumFrame(numFrame);
		}
	}

	public virtual void gotoAndStopNumFrame(int numFrame){
		gotoAndStop(nameAnim, numFrame);
	}

	/// <summary>
	/// Frames are grouped five per costume (1, 6, 11 and so on); the parent's numID_ForWardRobe
	/// picks the frame inside the group, e.g. KING with ID 3 gives 6 + 3 - 1 = 8.
	/// </summary>
	public virtual void setNeedFrame(){
		if (isOffGardrobe) {
			return;//нужно чтобы кидать волшебные квадратики в колю прудунематра, который появляется после гардеробы
		}

		string nameDress = PlayerPrefs.GetString (ClassIconSliderWardrobe.NAME_WARDROBE, ClassIconSliderWardrobe.DEFAULT);

		// In the menu the costume being previewed overrides the saved one, but only when its name
		// is not empty.
		if (ClassCanvasMainMenu.MainMenu != null && ClassCanvasMainMenu.MainMenu.NAME_WARDROBE_IN_MENU != string.Empty) {
			//если мы в меню, то брать данные из класса меню
			nameDress = ClassCanvasMainMenu.MainMenu.NAME_WARDROBE_IN_MENU;
		}

		// An unknown costume name keeps frame 1, the FASHION group.
		int numFrame = 1; //это номер кадра в FrameAnimator (поэтому может прибавляться, так как сложен из кадров разных аниматоров)

		if (nameDress == ClassIconSliderWardrobe.FASHION) { 
			numFrame = 1; }
		if (nameDress == ClassIconSliderWardrobe.KING) { 
			numFrame = 6; }
		if (nameDress == ClassIconSliderWardrobe.NINJAS) {
			numFrame = 11; }
		if (nameDress == ClassIconSliderWardrobe.PIRATES) {
			numFrame = 16; }
		if (nameDress == ClassIconSliderWardrobe.SPORTSMEN) { 
			numFrame = 21; }
		if (nameDress == ClassIconSliderWardrobe.ROCKERS) 
		{ numFrame = 31; }
			if (nameDress == ClassIconSliderWardrobe.CLOWNS) 
			{ numFrame = 36; }
		

		if (nameDress == ClassIconSliderWardrobe.DEFAULT) { 
			numFrame = 26; }

			
		// Needs a ClassEggAnimation on the direct parent; without a parent or that component this
		// line throws.
		GameObject eggAnim = transform.parent.transform.gameObject;
		ClassEggAnimation classEggAnim = eggAnim.GetComponent<ClassEggAnimation> ();
		numFrame += classEggAnim.numID_ForWardRobe - 1;
		
		gotoAndStopNumFrame (numFrame);
	}

	void OnDestroy(){
		// Removing on destroy keeps the static list from holding destroyed parts across scene
		// loads.
		ArrPartEgg.Remove (this);
	}
}
