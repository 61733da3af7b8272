/*
 * Keeps the live wardrobe slider in the static SliderWardrobe from Start until OnDestroy, so the
 * field is null before Start and after destruction.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClassSliderWardrobe : MonoBehaviour {

	public static ClassSliderWardrobe SliderWardrobe;



	void Start () {
		SliderWardrobe = this;
	}




	public void clickIconWardrobe(ClassIconSliderWardrobe iconWardrobe) {
		if (ClassShopScroll.IsWasMove == false) {
			
		}
	}



	void Update() {
	}




	void OnDestroy() {
		SliderWardrobe = null;
	}


}
