/*
 * Boots the game through the stub engine and checks what the preloader and the main menu leave
 * behind. Each test resets the engine, registers the build scenes, adds a camera and a debug Text,
 * and attaches the component under test. It then steps frames and reads the active scene, the
 * social platform, the menu ad, the mixer and PlayerPrefs.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BootTests {
	/// <summary>
	/// Kept between calls so the kids test can hand the same Text to a second preloader.
	/// </summary>
	static Text preloaderText;

	static void StartPreloader() {
		Engine.Reset();
		Make.BuildList();
		Make.Camera();
		preloaderText = Make.Text();
		new GameObject("Preloader").AddComponent<ClassPreloader>().textDebug = preloaderText;
	}

	static float Mixer(string name) {
		ClassSound.Mixer.GetFloat(name, out float value);
		return value;
	}

	[Fact]
	public void BootActivatesServicesAppliesMuteAndLoadsTheMenu() {
		StartPreloader();
		PlayerPrefs.SetInt(ClassButSound.SOUND_IDSAVE, 1);
		// Steps until Menu is active, capped at 500 frames so a boot that never gets there fails
		// the assert below instead of hanging.
		for (int i = 0; i < 500 && SceneManager.GetActiveScene().name != "Menu"; i++) {
			Engine.Step();
		}

		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.True(ClassAdMobeMenu.Instance.menuAd.IsLoaded());
		Assert.Equal(-80f, Mixer("soundsValume"));
		Assert.Equal(1, PlayerPrefs.GetInt(ClassPreloader.COUNT_GAME_LOADED));
		Assert.Contains("waitAdsLoaded", preloaderText.text);
		Assert.Equal(0, PlayerPrefs.GetInt(ClassIconLevel.OpenLevel + 2));
	}

	[Fact]
	public void KidsBootOpensEveryLevelOnlyOnTheFirstLaunch() {
		ClassFlags.IsKids = true;
		try {
			StartPreloader();
			Engine.Step();
			Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.OpenLevel + 100));
			Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.PassedLevel + 2));
			Assert.Equal(0, PlayerPrefs.GetInt(ClassIconLevel.NoSkipLevel + 2));
			Assert.Equal(1, PlayerPrefs.GetInt(ClassPreloader.IS_GAME_WAS_LOADED));

			// This second preloader runs after the first launch was recorded, so a level closed
			// again here must stay closed.
			PlayerPrefs.SetInt(ClassIconLevel.OpenLevel + 5, 0);
			Object.Destroy(Object.FindObjectsOfType(typeof(ClassPreloader))[0]);
			new GameObject("Preloader").AddComponent<ClassPreloader>().textDebug = preloaderText;
			Engine.Step();
			Assert.Equal(0, PlayerPrefs.GetInt(ClassIconLevel.OpenLevel + 5));
		} finally {
			ClassFlags.IsKids = false;
			ClassFlags.IsEasyLevels = false;
		}
	}

	[Fact]
	public void MenuStartSignsInSetsTheFirstLevelAndPlaysLoopingMusic() {
		Engine.Reset();
		Make.BuildList();
		Make.Camera();
		PlayerPrefs.SetInt(ClassButSound.SOUND_IDSAVE, 1);
		Text text = Make.Text();
		new GameObject("Canvas").AddComponent<ClassCanvasMainMenu>().textDebug = text;
		Engine.Step(2);

		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Authenticated ok", text.text);
		Assert.Equal(1, PlayerPrefs.GetInt(ClassIconLevel.NumCurrentLevel));
		AudioSource music = GameObject.Find("ClassMusic").GetComponent<AudioSource>();
		Assert.Equal("musMenu", music.clip.name);
		Assert.True(music.loop && music.isPlaying);
		Assert.Equal(-80f, Mixer("soundsValume"));
	}
}
