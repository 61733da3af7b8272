/*
 * Shared base for shop slider icons: inspector-set icon number and cost, with the base click sound
 * replaced by nothing.
 */
using UnityEngine;

public class ClassIconButSliderShop : ClassBaseButton
{
	//==========================================================================================
	// Inspector!
	public int numIcon = 0;
	public int realCost = 0;

	//==========================================================================================

	public override void playSoundOnClick()
	{
	}
}
