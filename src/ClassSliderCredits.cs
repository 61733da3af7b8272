using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Adds nothing beyond the base menu slider's Start and Update.
/// </summary>
public class ClassSliderCredits : ClassBaseMenuSlider {
		
	public ClassSliderCredits () {
		
	}
			
	public override void Start ()
	{
		base.Start ();
	}
		
	public override void Update ()
	{
		
		base.Update ();

	}




}
