using UnityEngine;

/// <summary>
/// Sound on/off button. ClassSound.SetIsMute saves the state under SOUND_IDSAVE: 1 muted, 0 on.
/// </summary>
public class ClassButSound : ClassBaseButtonOnOff {
	public static string SOUND_IDSAVE = "SOUND_IDSAVE";

	/// <summary>
	/// Shows the saved state.
	/// </summary>
	public override void Start() {
		base.Start();
		if (PlayerPrefs.GetInt(SOUND_IDSAVE) == 1) {
			setModeOff();
		} else {
			setModeOn();
		}
	}

	public override void setModeOn() {
		base.setModeOn();
		ClassSound.SetIsMute(false);
	}

	public override void setModeOff() {
		base.setModeOff();
		ClassSound.SetIsMute(true);
	}

	/// <summary>
	/// Re-applies the saved state to the mixer.
	/// </summary>
	public static void TestMode() {
		ClassSound.SetIsMute(PlayerPrefs.GetInt(SOUND_IDSAVE) == 1);
	}
}
