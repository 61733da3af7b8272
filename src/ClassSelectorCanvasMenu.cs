using UnityEngine;
using UnityEngine.UI;

public class ClassSelectorCanvasMenu : MonoBehaviour {
	public Button but_menu;
	public Button but_rate;
	public Button but_more;
	public Button but_coins;
	public Button but_score;

	public static float KoefChangeSizeCamera = 0;
	public GameObject polosa;

	void Start () {
		// KoefChangeSizeCamera is the new camera size relative to a base size of 3.5, e.g. a size
		// of 4.2 gives 1.2.
		float newSize = ClassMath.GetSizeForCamera ();
		Camera.main.orthographicSize = newSize;

		KoefChangeSizeCamera = newSize / ClassConstants.MIN_SIZE_CAMERA;

		//показываем рекламу
		showMainMenuAdsInSelector();

		//сбрасываем счетчик попыток в уроне, так как уже вышли из него
		ClassLevelController.CountReset = 0;
	}

	/// <summary>
	/// Retries once a second until the menu ad has been shown, but stops at once if an interlevel
	/// ad or a Unity ad was shown.
	/// </summary>
	private void showMainMenuAdsInSelector(){
		//тут если во время уровня появилась реклама в конце уровня то ждем когда она выйдет
		if (ClassAdMobeInterlevelAds.Instance.isWasAdsAfterLevel) {
			return;
		}

		if (ClassUnityAds.IsWasUnityAd) {
			return;
		}

		if (!ClassAdMobeMenu.IsAdMobeWasShowInMainMenu) {
			ClassAdMobeMenu.Instance.showAds ();

			Invoke ("showMainMenuAdsInSelector", 1);
		}
	}

	public void onClickCoins(){
		ClassLevelController.SHOP_COINTS ();
	}

	public void onClickWardrobe(){
		ClassLevelController.SHOP_WARDROBE ();
	}

	public void onClickRate(){
		ClassLinks.ClickRate ();
	}

	public void clickMoregames(){
		//прячме все кнопки и ждем
		hideShowAllButtons(false);

		// The callback is removed in promoClose, so each click adds one listener and one close
		// removes it.
		NotificationCenter.getI.addCallback (ClassSliderPromo.CLICK_CLOSE_CLIDER_PROMO, promoClose);
	}

	//слайдер промо оповестил что нужно закрыть его и показать все кнопки опять кнопки
	private void promoClose(System.Object e){
		NotificationCenter.getI.removeCallback (ClassSliderPromo.CLICK_CLOSE_CLIDER_PROMO, promoClose);
		hideShowAllButtons(true);
	}


	private void hideShowAllButtons(bool isShow){
		but_menu.gameObject.SetActive (isShow);
		but_rate.gameObject.SetActive (isShow);
		but_more.gameObject.SetActive (isShow);
		but_coins.gameObject.SetActive (isShow);
		but_score.gameObject.SetActive (isShow);
		polosa.SetActive (isShow);
	}

	public void onClickMenu(){
		//если было перемещение, то не возвращаемся в меню
		if (ClassSelectorScroll.SelectorScroll.isMoveWas) {
			return;
		}


		ClassFade.LoadLevel ("Menu", true);
	}
}
