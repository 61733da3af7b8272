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

	/// <summary>A new object, under parent (local position zero) when one is given.</summary>
	public static GameObject Obj(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform, false);
		}
		return go;
	}

	/// <summary>A prefab: an object kept as an asset that Resources.Load finds under its name.</summary>
	public static GameObject Prefab(string name) {
		GameObject go = new GameObject(name);
		Engine.AddAsset(name, go);
		return go;
	}

	public static AudioClip Clip() {
		return Resources.Load("Sounds/clickBut") as AudioClip;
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
