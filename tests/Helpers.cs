using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What a scene would hold that the tests build by hand.</summary>
static class Make {
	public static Camera Camera() {
		GameObject go = new GameObject("Main Camera") { tag = "MainCamera" };
		go.transform.position = new Vector3(0, 0, -10);
		return go.AddComponent<Camera>();
	}

	public static Text Text(string name = "text") {
		return new GameObject(name).AddComponent<Text>();
	}

	/// <summary>The build list the host fills: 0 Preloader, 1..100 levels, then Menu, Selector, Shop.</summary>
	public static void BuildList() {
		Engine.Scenes.Add("Preloader");
		for (int i = 1; i <= ClassFlags.CountLevels; i++) {
			Engine.Scenes.Add("Level_" + i);
		}
		Engine.Scenes.AddRange(new[] { "Menu", "Selector", "Shop" });
	}
}
