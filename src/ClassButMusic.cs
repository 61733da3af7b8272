using UnityEngine;

/// <summary>
/// Music on/off button. The state is saved under MUSIC_IDSAVE: 1 muted, 0 on.
/// </summary>
public class ClassButMusic : ClassBaseButtonOnOff {
	public static string MUSIC_IDSAVE = "MUSIC_IDSAVE";

	/// <summary>
	/// Shows the saved state.
	/// </summary>
	public override void Start() {
		base.Start();
		if (PlayerPrefs.GetInt(MUSIC_IDSAVE) == 1) {
			setModeOff();
		} else {
			setModeOn();
		}
	}

	public override void setModeOn() {
		base.setModeOn();
		ClassMusic.SetIsMute(false);
		PlayerPrefs.SetInt(MUSIC_IDSAVE, 0);
	}

	public override void setModeOff() {
		base.setModeOff();
		ClassMusic.SetIsMute(true);
		PlayerPrefs.SetInt(MUSIC_IDSAVE, 1);
	}

	/// <summary>
	/// Re-applies the saved state to the mixer.
	/// </summary>
	public static void TestMode() {
		ClassMusic.SetIsMute(PlayerPrefs.GetInt(MUSIC_IDSAVE) == 1);
	}
}
