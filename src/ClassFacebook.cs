/*
 * Button whose click handling only defers to the base button behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClassFacebook : ClassBaseButton {

	public override void OnPointerClick (PointerEventData eventData)
	{
		base.OnPointerClick (eventData);

	}


} // end class
