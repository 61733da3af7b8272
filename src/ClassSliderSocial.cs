/*
 * A menu slider whose buttons open the game's two social pages and a studio site in the system
 * browser through Application.OpenURL; clickSharing has an empty body.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ClassSliderSocial : ClassBaseMenuSlider {

	public ClassSliderSocial () {

	}



	public override void Start ()
	{
		base.Start ();
	}



	public void clickFacebook() {
		
		print ("ClassSliderSocial facebook");

		Application.OpenURL("https://m.facebook.com/RenvivanGames/");
	}

	public void clickTwitter() {
		
		print ("ClassSliderSocial twitter");

		Application.OpenURL("https://mobile.twitter.com/RenvivanGames/");
	}

	public void clickSharing() {
		
	}

	public void clickRenvivan() {
		print ("ClassSliderSocial renvivan");

		Application.OpenURL("https://studio.example/");
	}



}
