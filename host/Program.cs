// Console host: does the engine's part for the first scenes (build list, each scene's objects), then runs frames.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program {
	static Text preloaderText, menuText;

	static int Main() {
		Engine.Scenes.Add("Preloader");
		for (int i = 1; i <= ClassFlags.CountLevels; i++) {
			Engine.Scenes.Add("Level_" + i);
		}
		Engine.Scenes.AddRange(new[] { "Menu", "Selector", "Shop" });
		SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);

		SceneManager.LoadScene(0);
		for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name != "Menu"; i++) {
			Engine.Step();
		}
		// The menu runs for three seconds.
		Engine.Step(150);

		Console.WriteLine("Preloader debug text:" + preloaderText.text);
		Console.WriteLine("Menu debug text:" + (menuText != null ? menuText.text : " (the menu did not load)"));
		return 0;
	}

	/// <summary>
	/// Scenes are editor data: the objects each one holds are built here as it loads.
	/// </summary>
	static void Build(string scene) {
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);

		if (scene == "Preloader") {
			preloaderText = new GameObject("textDebug").AddComponent<Text>();
			new GameObject("Preloader").AddComponent<ClassPreloader>().textDebug = preloaderText;
		} else if (scene == "Menu") {
			menuText = new GameObject("textDebug").AddComponent<Text>();
			new GameObject("Canvas").AddComponent<ClassCanvasMainMenu>().textDebug = menuText;
		}
	}
}
