using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The story's next button: marks the story as seen and goes on to the level map.
/// </summary>
public class ClassButStoryNext : ClassBaseButton {
	/// <summary>
	/// Read by ClassStory, so a press on this button does not also finish the story's pieces.
	/// </summary>
	public static bool IsBtnPress = false;

	public override void Start() {
		base.Start();
		IsBtnPress = false;
	}

	public override void OnPointerClick(PointerEventData eventData) {
		base.OnPointerClick(eventData);
		IsBtnPress = true;
		PlayerPrefs.SetInt(ClassIconLevel.IsStoryWas, 1);
		ClassFade.LoadLevel("Selector", true);
	}
}
