using UnityEngine;

/// <summary>
/// Tutorial finger hint: hidden at start, shown while a disaster icon is selected, hidden when it
/// is unselected. After timeWait seconds startFirstAfterWait runs, for hints that show themselves.
/// </summary>
public class ClassFingerStart : MonoBehaviour {
	public float timeWait = 1f;

	public virtual void Start() {
		gameObject.SetActive(false);
		NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_SELECTED, iconSelected);
		NotificationCenter.getI.addCallback(ClassBaseIconDisaster.DISASTER_UNSELECTED, iconUnselected);
		// Invoke, not a coroutine: it still runs while the hint is hidden.
		Invoke(nameof(startFirstAfterWait), timeWait);
	}

	/// <summary>
	/// The base hint waits for its icon; the dynamite hints override this to show themselves.
	/// </summary>
	public virtual void startFirstAfterWait() {
	}

	public virtual void iconSelected(object sender) {
		gameObject.SetActive(true);
	}

	public virtual void iconUnselected(object sender) {
		gameObject.SetActive(false);
	}

	void OnDestroy() {
		NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_SELECTED, iconSelected);
		NotificationCenter.getI.removeCallback(ClassBaseIconDisaster.DISASTER_UNSELECTED, iconUnselected);
	}
}
