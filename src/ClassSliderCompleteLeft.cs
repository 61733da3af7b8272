/*
 * A level-complete side panel that slides in from the left and links to a store page. It reuses
 * ClassSliderCompleteRight's timed slide-in but starts its timer at -10, so the snap off-screen
 * and the move to center happen 12 Updates later than on the right panel. Start shows the store
 * button that matches the platform and hides the panel when the buttons flag is off or the level
 * is below 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassSliderCompleteLeft : ClassSliderCompleteRight {

	public Button butGooglePlay;
	public Button butAppStore;
	public Button butIconPancho;

	public override void Start() {
		base.Start ();

		timerStart = -10;	

		// iOS players get the App Store button and every other platform gets the Google Play one.
		bool testIsAppstore = Application.platform == RuntimePlatform.IPhonePlayer;

		butAppStore.gameObject.SetActive (testIsAppstore);
		butGooglePlay.gameObject.SetActive (!testIsAppstore);


		// This SetActive overrides the base Start's hide below level 4, so at level 3 the panel
		// can still show when ClassFlags.IsShowButtonsSeeAds is true.
		gameObject.SetActive (ClassFlags.IsShowButtonsSeeAds);

		if (ClassLevelController.NumLevel < 3) {
			gameObject.SetActive (false);
		}
    }

	public void clickButAppstore() {
		clickIconPancho ();
	}

	public void clickButGoogle() {
		clickIconPancho ();
	}

	public void clickIconPancho() {
		print ("ClassSliderCompleteLeft clickSnailAppstore" );
		string appStoreUrl = "https://play.google.com/store/apps/details?id=com.renvivan.AmigoPancho1G";
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			appStoreUrl = "https://itunes.apple.com/us/app/amigo-pancho/id687695808?mt=8&ign-mpt=uo%3D4";	
		}
		ClassStatistic.clickPanchoFromInterLevel ();
		Application.OpenURL(appStoreUrl);
	}

	/// <summary>
	/// Places the panel one full width (rect width / 100 world units) left of x = 0; for example, a
	/// width of 300 gives x = -3.
	/// </summary>
	public override Vector3 getPointOutOfScreen() {
		float lenght = GetComponent<RectTransform> ().rect.size.x/100;

		float posX = -lenght;

		return new Vector3 (posX, transform.position.y, transform.position.z);
	}

}
