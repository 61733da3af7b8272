using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hidden debug button of the settings: switches the main menu in and out of the mode for filming
/// it, then closes the settings like the other debug buttons.
/// </summary>
public class ClassButtonVideoMenu : ClassBaseButton {
	public static string ButtonVideoMenuClicked = "ButtonVideoMenuClicked";

	public override void OnPointerClick(PointerEventData eventData) {
		base.OnPointerClick(eventData);
		NotificationCenter.getI.postNotification(ButtonVideoMenuClicked, gameObject);

		ClassSliderSettings settings = GetComponentInParent<ClassSliderSettings>();
		if (settings != null) {
			settings.clickClose();
		}
	}
}
