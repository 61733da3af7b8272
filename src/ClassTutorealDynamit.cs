using UnityEngine;

/// <summary>
/// Класс туториального динамита.
/// </summary>
public class ClassTutorealDynamit : ClassFingerStart {
	public override void Start () {
		base.Start();
		// Activated after base setup, so the hint is visible even if base Start hid it.
		gameObject.SetActive(true);
	}
	
	public override void startFirstAfterWait(){
		gameObject.SetActive(true);
	}
	
	
	/// <summary>
	/// Иконка не выбрана.
	/// </summary>
	/// <param name='sender'>
	/// объект, который вызвал.
	/// </param>
	public override void iconUnselected(object sender) {
		// Deselecting the icon does nothing here, so the hint stays shown.
		return;
	}
}
